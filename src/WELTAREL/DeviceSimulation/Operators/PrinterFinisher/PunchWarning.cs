using System;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /// <summary>
    /// Turns a PunchException into a PunchDeviceWarning with localized reason and result text.
    /// </summary>
    public class DevicePunchExceptionHandler
    {
        public DevicePunchExceptionHandler()
        {
        }

        /// <summary>
        /// The warning is never entire-job and always has the page range 0 to 0.
        /// </summary>
        public PunchDeviceWarning GetPunchDeviceWarning(PunchException punchException)
        {
            return new PunchDeviceWarning(
                GetReasonString(punchException.LimitViolation, punchException.LimitArgument),
                GetResultString(punchException.LimitViolation),
                false, 0, 0);
        }

        private string GetReasonString(PunchException.EPunchOptionWarning limitViolation, string limitArgument)
        {
            // None and any unlisted value give a null reason; a missing localization key gives an
            // empty string.
            switch (limitViolation)
            {
                case PunchException.EPunchOptionWarning.PunchModeNotSupported:
                    return LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchModeNotSupported());
                case PunchException.EPunchOptionWarning.InvalidMediaWeight:
                    return LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchInvalidMediaWeight());
                case PunchException.EPunchOptionWarning.InvalidMediaSize:
                    return LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchInvalidMediaSize());
                case PunchException.EPunchOptionWarning.InvalidMediaType:
                    return LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchInvalidMediaType());
                case PunchException.EPunchOptionWarning.FinisherNotAvailable:
                    // With no argument the plain reason text is used; otherwise the argument is
                    // inserted by string.Format, which throws FormatException if the format text
                    // has malformed braces.
                    if (string.IsNullOrEmpty(limitArgument))
                    {
                        return LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchFinisherNotAvailable());
                    }
                    return string.Format(LocalizationData.Query(LocalizationKeyStrings.KeyReasonPunchFinisherNotAvailableFormat()), limitArgument);
                default:
                    return null;
            }

        }

        private string GetResultString(PunchException.EPunchOptionWarning limitViolation)
        {
            // Every violation except None gets the same not-punched result text.
            switch (limitViolation)
            {
                case PunchException.EPunchOptionWarning.PunchModeNotSupported:
                case PunchException.EPunchOptionWarning.InvalidMediaWeight:
                case PunchException.EPunchOptionWarning.InvalidMediaSize:
                case PunchException.EPunchOptionWarning.InvalidMediaType:
                case PunchException.EPunchOptionWarning.FinisherNotAvailable:
                    return LocalizationData.Query(LocalizationKeyStrings.KeyResultNotPunched());
                default:
                    return null;
            }

        }
    }

    /// <summary>
    /// Object representing a warning from device simulation pipeline punch process
    /// </summary>
    public class PunchDeviceWarning : IDeviceWarning
    {
        private string m_reason;
        private string m_result;
        private bool m_isEntireJob;
        /// <summary>
        /// The page range only has meaning when m_isEntireJob is false.
        /// </summary>
        private uint m_startPage;
        private uint m_endPage;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reason">Forced operation reason</param>
        /// <param name="result">Result of forced operation</param>
        /// <param name="isEntireJob">True if this warning applies to the entire job, otherwise false</param>
        /// <param name="startPage">Device page number start of a range this warning applies to (ignored if <paramref name="isEntireJob"/> is set to true</param>
        /// <param name="endPage">Device page number end of a range this warning applies to (ignored if <paramref name="isEntireJob"/> is set to true</param>
        public PunchDeviceWarning(string reason, string result, bool isEntireJob, uint startPage, uint endPage)
        {
            this.m_reason = reason;
            this.m_result = result;
            this.m_isEntireJob = isEntireJob;
            this.m_startPage = startPage;
            this.m_endPage = endPage;
            // New warnings start unvisited.
            this.IsVisited = false;
        }

        public EDeviceSimulation Setting { get { return EDeviceSimulation.Punch; } }

        public string ErrorSummary
        {
            get
            {
                // Looked up on each read, so the text follows whatever localization is loaded at
                // that moment.
                return LocalizationData.Query(LocalizationKeyStrings.StrErrorSummaryPunch());
            }
        }

        /// <summary>
        /// Reason for forced operation
        /// </summary>
        public string Reason
        {
            get { return m_reason; }
            set { m_reason = value; }
        }

        /// <summary>
        /// Result of forced operation
        /// </summary>
        public string Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// this setting applies to entire job
        /// </summary>
        public bool IsEntireJob
        {
            get { return m_isEntireJob; }
        }

        /// <summary>
        /// beginning page device warning applies to
        /// </summary>
        public uint StartDevicePage
        {
            get { return m_startPage; }
            set { m_startPage = value; }
        }

        /// <summary>
        /// ending page device warning applies to
        /// </summary>
        public uint EndDevicePage
        {
            get { return m_endPage; }
            set { m_endPage = value; }
        }

        public bool IsVisited { get; set; }

        public string SettingString
        {
            get { return Setting.ToString(); }
        }
    }

    /// <summary>
    /// Carries the violated punch limit and an optional argument; the message is the default
    /// exception message.
    /// </summary>
    public class PunchException : Exception
    {
        public enum EPunchOptionWarning
        {
            /// <summary>
            /// None has no reason or result text; DevicePunchExceptionHandler returns null for it.
            /// </summary>
            None,
            PunchModeNotSupported,
            InvalidMediaWeight,
            InvalidMediaSize,
            InvalidMediaType,
            FinisherNotAvailable
        }

        private PunchException.EPunchOptionWarning m_limitViolation;
        private string m_limitArgument;

        public PunchException.EPunchOptionWarning LimitViolation
        {
            get { return m_limitViolation; }
        }

        public string LimitArgument
        {
            get { return m_limitArgument; }
        }

        /// <summary>
        /// Constructor for punch exception
        /// </summary>
        /// <param name="limitViolation">Violated punch limit</param>
        /// <param name="argument">Argument describing the violated limit</param>
        public PunchException(PunchException.EPunchOptionWarning limitViolation, string argument)
            : base()
        {
            this.m_limitViolation = limitViolation;
            this.m_limitArgument = argument;
        }
    }
}
