using WELTAREL.PrintPreview.Localization;

namespace DeviceWarnings2
{
    /// <summary>
    /// Class WarningTextResolver.
    /// </summary>
    internal class WarningTextResolver
    {
        /// <summary>
        /// Gets the reason string for particular warning.
        /// </summary>
        /// <param name="warning">The warning enum.</param>
        /// <returns>The reason string.</returns>
        public static string GetReason(MediaSizeCheckResult warning)
        {
            // Only MediaSizeNotSame has text; any other value throws ArgumentOutOfRangeException.
            switch (warning)
            {
                case MediaSizeCheckResult.MediaSizeNotSame:
                    return LocalizationData.Query(OperatorsLocTag.CI);
            }

            throw new System.ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets the result string for particular warning.
        /// </summary>
        /// <param name="warning">The warning enum.</param>
        /// <returns>The result string.</returns>
        public static string GetResult(MediaSizeCheckResult warning)
        {
            // Must handle the same values as GetReason, or a warning may get a reason but fail on
            // its result.
            switch (warning)
            {
                case MediaSizeCheckResult.MediaSizeNotSame:
                    return LocalizationData.Query(OperatorsLocTag.CH);
            }

            throw new System.ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets the error summary.
        /// </summary>
        /// <param name="warning">The warning enum.</param>
        /// <returns>The error summary string.</returns>
        public static string GetErrorSummary(MediaSizeCheckResult warning)
        {
            // Adding a value to MediaSizeCheckResult requires a case in all three methods, since
            // each throws on an unlisted value.
            switch (warning)
            {
                case MediaSizeCheckResult.MediaSizeNotSame:
                    return LocalizationData.Query(OperatorsLocTag.CG);
            }

            throw new System.ArgumentOutOfRangeException();
        }
    }
}
