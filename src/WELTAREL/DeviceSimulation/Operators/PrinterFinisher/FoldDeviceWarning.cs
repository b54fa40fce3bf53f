using WELTAREL.DeviceSimulation;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /// <summary>
    /// Class FoldDeviceWarning can be used to represent a fold device warning.
    /// </summary>
    public class FoldDeviceWarning : IDeviceWarning
    {
        /// <summary>
        /// The reason.
        /// </summary>
        private string reason;

        /// <summary>
        /// The result.
        /// </summary>
        private string result;

        /// <summary>
        /// If set to true, the file should print entire job.
        /// </summary>
        private bool isEntireJob;

        /// <summary>
        /// The start page for this warning.
        /// </summary>
        private uint startDevicePage;

        /// <summary>
        /// The end page for this warning.
        /// </summary>
        private uint endDevicePage;

        /// <summary>
        /// Initializes a new instance of the <see cref="FoldDeviceWarning" /> class.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <param name="result">The result.</param>
        /// <param name="isEntireJob">if set to <c>true</c> [is entire job].</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        public FoldDeviceWarning(string reason, string result, bool isEntireJob, uint startPage, uint endPage)
        {
            this.reason = reason;
            this.result = result;

            this.isEntireJob = isEntireJob;
            this.startDevicePage = startPage;
            this.endDevicePage = endPage;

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
                // Fixed per type, so every fold warning is grouped under the Fold simulation
                // setting.
                return EDeviceSimulation.Fold;
            }
        }

        /// <summary>
        /// Gets the error summary.
        /// </summary>
        /// <value>The error summary.</value>
        public string ErrorSummary
        {
            get
            {
                // The summary is queried on each read rather than stored, so it follows the
                // current localization.
                return LocalizationData.Query(OperatorsLocTag.A);
            }
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        public string Reason
        {
            get
            {
                return this.reason;
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public string Result
        {
            get
            {
                return this.result;
            }
        }

        /// <summary>
        /// Gets a flag indicating whether print entire job.
        /// </summary>
        public bool IsEntireJob
        {
            get
            {
                return this.isEntireJob;
            }

            // Only IsEntireJob can change after construction; reason, result and the page range
            // stay fixed.
            set
            {
                this.isEntireJob = value;
            }
        }

        /// <summary>
        /// Gets the start page for this warning.
        /// </summary>
        public uint StartDevicePage
        {
            get
            {
                return this.startDevicePage;
            }
        }

        /// <summary>
        /// Gets the end page for this warning.
        /// </summary>
        public uint EndDevicePage
        {
            get
            {
                return this.endDevicePage;
            }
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
                // Derived from Setting, so this is always the Fold enum name and is not localized.
                return this.Setting.ToString();
            }
        }
    }
}
