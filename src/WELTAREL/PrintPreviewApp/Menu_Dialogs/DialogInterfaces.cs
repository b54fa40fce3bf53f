namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    /// <summary>
    /// Describes the dialog to go to a specified page.
    /// </summary>
    public interface IGoToSpecifiedPageDialog
    {
        void InitializeComponent();

        int SpecifiedPageNumber { get; set; }

        /// <summary>
        /// Set-only, so the caller must keep its own copy of the page count.
        /// </summary>
        int TotalPages { set; }
    }

    /// <summary>
    /// Describes the dialog to specify the zoom value.
    /// </summary>
    public interface IManualZoomDialog
    {
        void InitializeComponent();

        IStringFormatter NumberFormatter { set; }

        /// <summary>
        /// This is a double, whereas IPreviewArea.SetManualZoom takes a uint. A plain cast drops
        /// the fraction, so 150.7 becomes 150.
        /// </summary>
        double ZoomValueResult { get; set; }
    }

    /// <summary>
    /// Describes the dialog to select a range of pages.
    /// </summary>
    public interface ISelectPagesDialog
    {
        int EndPageNumber { get; set; }

        void InitializeComponent();

        int StartPageNumber { get; set; }

        int TotalPages { set; }
    }

    /// <summary>
    /// Describes a converter of number strings.
    /// </summary>
    public interface IStringFormatter
    {
        string Convert(string numberString);
    }
}
