using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    /// <summary>
    /// Holds the paper size, copies and unit text shown for a job. The labels are never assigned
    /// here, so they stay null.
    /// </summary>
    public class DocumentInfoViewModel : BaseViewModel
    {
        #region Public Properties
        /// <summary>
        /// The output paper size of job (A4, A3 etc.)
        /// </summary>
        public string MediaSizeLabel
        {
            get;
            private set;
        }

        /// <summary>
        /// The output paper size of job (A4, A3 etc.)
        /// </summary>
        public string MediaSizeValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Number of copies of job
        /// </summary>
        public string CopiesLabel
        {
            get;
            private set;
        }

        /// <summary>
        /// Number of copies of job
        /// </summary>
        public string CopiesValue
        {
            get;
            private set;
        }


        /// <summary>
        /// When print on technical paper, the unit is per page, otherwise, the unit is per sheet
        /// </summary>
        public string FoldPageUnitLabel
        {
            get;
            private set;
        }

        /// <summary>
        /// When print on technical paper, the unit is per page, otherwise, the unit is per sheet
        /// </summary>
        public string FoldPageUnitValue
        {
            get;
            private set;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mediaSize">Media size</param>
        /// <param name="copies">Copies</param>
        public DocumentInfoViewModel(string mediaSize, string copies)
        {
            // The paper size is shown through its localised name, while the copies text is shown
            // exactly as passed in.
            this.MediaSizeValue = LocalizationData.QueryOutputPaperSize(mediaSize);
            this.CopiesValue = copies;
            // Without a unit argument the unit text is the fixed string "Unknown".
            this.FoldPageUnitValue = "Unknown";
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mediaSize"></param>
        /// <param name="copies"></param>
        /// <param name="foldPageUnit"></param>
        public DocumentInfoViewModel(string mediaSize, string copies, string foldPageUnit)
        {
            this.MediaSizeValue = LocalizationData.QueryOutputPaperSize(mediaSize);
            this.CopiesValue = copies;
            this.FoldPageUnitValue = foldPageUnit;
        }

        #endregion

    }
}
