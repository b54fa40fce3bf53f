namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    using System;

    /// <summary>
    /// Class FoldException.
    /// </summary>
    public class FoldException : Exception
    {
        /// <summary>
        /// Enum EFoldOptionWarning
        /// </summary>
        public enum EFoldOptionWarning
        {
            /// <summary>
            /// No Warning
            /// </summary>
            None,

            /// <summary>
            /// Fold Mode Not Supported Warning
            /// </summary>
            FoldModeNotSupported,

            /// <summary>
            /// Max Sheet Count Exceeded Warning
            /// </summary>
            MaxSheetCountExceeded,

            /// <summary>
            /// Invalid Media Size Warning
            /// </summary>
            InvalidMediaSize,

            /// <summary>
            /// Invalid Media Weight Warning
            /// </summary>
            InvalidMediaWeight,

            /// <summary>
            /// Invalid Media Type Warning
            /// </summary>
            InvalidMediaType,

            /// <summary>
            /// Finisher Not Available Warning
            /// </summary>
            FinisherNotAvailable,

            /// <summary>
            /// Invalid Media Size Combination Warning
            /// </summary>
            InvalidMediaSizeCombination,

            /// <summary>
            /// PICover Not Supported Warning
            /// </summary>
            PICoverNotSupported
        }

        /// <summary>
        /// Gets the limit violation.
        /// </summary>
        public EFoldOptionWarning LimitViolation
        {
            get
            {
                return this.limitViolation;
            }
        }

        /// <summary>
        /// Extra value for the warning text, such as a sheet limit or finisher name; it may be null
        /// or empty.
        /// </summary>
        public string LimitArgument
        {
            get
            {
                return this.argument;
            }
        }

        /// <summary>
        /// The limit violation
        /// </summary>
        private EFoldOptionWarning limitViolation;

        private string argument;

        /// <summary>
        /// Initializes a new instance of the <see cref="FoldException" /> class.
        /// </summary>
        /// <param name="limitViolation">The limit violation.</param>
        public FoldException(EFoldOptionWarning limitViolation, string argument)
        {
            // The base Exception message is left at its default; the violation and argument carry
            // all the detail.
            this.limitViolation = limitViolation;
            this.argument = argument;
        }
    }
}
