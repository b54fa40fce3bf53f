/*
 * Converts a FoldException into a FoldDeviceWarning that carries localized text. The reason text
 * is picked by the exception's limit violation, and some messages have the exception's argument
 * formatted into them. The result text comes from a second lookup. The two private GetReason
 * overloads differ only in their number of parameters: the two-argument one supplies the warning's
 * reason and the one-argument one supplies its result.
 */
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /// <summary>
    /// Class DeviceFoldExceptionHandler can be used to represent the FoldException.
    /// </summary>
    public class DeviceFoldExceptionHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceFoldExceptionHandler"/> class.
        /// </summary>
        public DeviceFoldExceptionHandler()
        {
        }

        /// <summary>
        /// Gets the fold device warning.
        /// </summary>
        /// <param name="foldException">The fold exception.</param>
        /// <returns>A <see cref="FoldDeviceWarning"/>.</returns>
        public FoldDeviceWarning GetFoldDeviceWarning(FoldException foldException)
        {
            // FoldDeviceWarning takes reason before result, so the argument order decides which
            // text lands in Reason and which in Result. The false, 0, 0 arguments mean the warning
            // does not cover the entire job and has start and end pages of zero.
            return new FoldDeviceWarning(GetReason(foldException.LimitViolation, foldException.LimitArgument), GetReason(foldException.LimitViolation), false, 0, 0);
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        /// <param name="foldOptionWarning">The fold option warning.</param>
        /// <param name="value">The argument.</param>
        /// <returns>System.String.</returns>
        private string GetReason(FoldException.EFoldOptionWarning foldOptionWarning, string value)
        {
            switch (foldOptionWarning)
            {
                case FoldException.EFoldOptionWarning.FoldModeNotSupported:
                    return LocalizationData.Query(OperatorsLocTag.C);

                case FoldException.EFoldOptionWarning.MaxSheetCountExceeded:
                    // string.Format fills the localized message's placeholders with the limit
                    // argument, so the text can include the value carried by the exception.
                    return string.Format(LocalizationData.Query(OperatorsLocTag.D), value);

                case FoldException.EFoldOptionWarning.InvalidMediaSize:
                    return LocalizationData.Query(OperatorsLocTag.E);

                case FoldException.EFoldOptionWarning.InvalidMediaWeight:
                    return LocalizationData.Query(OperatorsLocTag.F);

                case FoldException.EFoldOptionWarning.InvalidMediaType:
                    return LocalizationData.Query(OperatorsLocTag.G);

                case FoldException.EFoldOptionWarning.FinisherNotAvailable:
                    // A null or empty argument selects a plain message. Any other argument is
                    // formatted into a different message.
                    if (string.IsNullOrEmpty(value))
                    {
                        return LocalizationData.Query(OperatorsLocTag.H);
                    }
                    else
                    {
                        return string.Format(LocalizationData.Query(OperatorsLocTag.I), value);
                    }

                case FoldException.EFoldOptionWarning.InvalidMediaSizeCombination:
                    return LocalizationData.Query(OperatorsLocTag.J);

                case FoldException.EFoldOptionWarning.PICoverNotSupported:
                    return LocalizationData.Query(OperatorsLocTag.K);
            }

            // None, and any value not listed above, returns null, which becomes the warning's
            // Reason.
            return null;
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        /// <param name="foldOptionWarning">The fold option warning.</param>
        /// <returns>System.String.</returns>
        private string GetReason(FoldException.EFoldOptionWarning foldOptionWarning)
        {
            // Every listed case and the default return the same tag, so the result text is the
            // same for any violation, including None.
            switch (foldOptionWarning)
            {
                case FoldException.EFoldOptionWarning.FoldModeNotSupported:
                case FoldException.EFoldOptionWarning.MaxSheetCountExceeded:
                case FoldException.EFoldOptionWarning.InvalidMediaSize:
                case FoldException.EFoldOptionWarning.InvalidMediaWeight:
                case FoldException.EFoldOptionWarning.InvalidMediaType:
                case FoldException.EFoldOptionWarning.FinisherNotAvailable:
                case FoldException.EFoldOptionWarning.InvalidMediaSizeCombination:
                case FoldException.EFoldOptionWarning.PICoverNotSupported:
                    return LocalizationData.Query(OperatorsLocTag.B);

                default:
                    return LocalizationData.Query(OperatorsLocTag.B);
            }
        }
    }
}
