using WELTAREL.DeviceSimulation;
using WELTAREL.PrintPreview.Localization;

namespace DeviceWarnings2
{
    /// <summary>
    /// Class BookletDeviceWarning.
    /// </summary>
    internal class BookletDeviceWarning : IDeviceWarning
    {
         /// <summary>
        /// Initializes a new instance of the <see cref="BookletDeviceWarning" /> class.
        /// </summary>
        /// <param name="errorSummary">The error summary.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="result">The result.</param>
        /// <param name="isEntireJob">if set to <c>true</c> [is entire job].</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        public BookletDeviceWarning(
            string errorSummary, 
            string reason, 
            string result,
            bool isEntireJob,
            uint startPage,
            uint endPage)
        {
            // Unlike FoldDeviceWarning, all texts are supplied by the caller and every property
            // stays settable after construction.
            this.ErrorSummary = errorSummary;
            this.Reason = reason;
            this.Result = result;

            this.IsEntireJob = isEntireJob;
            this.StartDevicePage = startPage;
            this.EndDevicePage = endPage;

            // A new warning always starts unvisited; callers set IsVisited later when rebuilding
            // warnings.
            this.IsVisited = false;
        }

        /// <summary>
        /// Gets the setting.
        /// </summary>
        public EDeviceSimulation Setting
        {
            get
            {
                // Fixed per type, so these warnings are grouped under the Booklet simulation
                // setting.
                return EDeviceSimulation.Booklet;
            }
        }

        /// <summary>
        /// Gets the error summary.
        /// </summary>
        /// <value>The error summary.</value>
        public string ErrorSummary
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        public string Reason
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public string Result
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a flag indicating whether print entire job.
        /// </summary>
        public bool IsEntireJob
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the start page for this warning.
        /// </summary>
        public uint StartDevicePage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the end page for this warning.
        /// </summary>
        public uint EndDevicePage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsVisited.
        /// If set to true, the warning should not be skiped when rebuild the warnings in settings changed
        /// But maybe called CheckResource and the warning could disappear
        /// </summary>
        public bool IsVisited { get; set; }

        /// <summary>
        /// Gets the setting string.
        /// </summary>
        public string SettingString
        {
            get
            {
                // Derived from Setting, so this is always the Booklet enum name and is not
                // localized.
                return this.Setting.ToString();
            }
        }
    }
}
