using System;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /// <summary>
    /// Carries a reason code for a staple option that cannot be applied, plus the argument that hit
    /// the limit. No message text is passed to the base exception.
    /// </summary>
    public class StapleException : Exception
    {
        /// <summary>
        /// Defines the reasons why a staple job option cannot be applied.
        /// </summary>
        public enum EStapleOptionWarning
        {
            /// <summary>
            /// Indicates no violations were encountered.
            /// </summary>
            None,

            /// <summary>
            /// Maximum staple sheet count Exceeded.
            /// </summary>
            MaxSheetCountExceeded,

            /// <summary>
            /// Unsupported Media Size.
            /// </summary>
            UnsupportedMediaSize,

            /// <summary>
            /// Unsupported Media Type for staple.
            /// </summary>
            UnsupportedMediaType,

            /// <summary>
            /// Unsupported Media Weight.
            /// </summary>
            UnsupportedMediaWeight,

            /// <summary>
            /// Coverpage insert media width not matched..
            /// </summary>
            MediaWidthNotMatched,

            /// <summary>
            /// Coverpage insert media size not matched..
            /// </summary>
            MediaSizeNotMatched,

            /// <summary>
            /// Finsher not available.
            /// </summary>
            FinisherNotAvailable,

            /// <summary>
            /// Cannot staple one sheet.
            /// </summary>
            CannotStapleOneSheet,
            
            /// <summary>
            /// System uses its own options, eg: tray A.
            /// </summary>
            UsingDefaultFinisher
        };

        /// <summary>
        /// A value indicating the reason for failure.
        /// </summary>
        private EStapleOptionWarning m_limitViolation;

        /// <summary>
        /// The parameter value for which the limit was attained.
        /// </summary>
        private string m_limitArgument;


        public EStapleOptionWarning LimitViolation
        {
            get { return m_limitViolation; }
        }

        public string LimitArgument
        {
            get { return m_limitArgument; }
        }

        /// <summary>
        /// The argument is stored as given, and null is kept as null.
        /// </summary>
        public StapleException(EStapleOptionWarning limitViolation, string argument)
        {
            m_limitViolation = limitViolation;
            m_limitArgument = argument;
        }
    }
}
