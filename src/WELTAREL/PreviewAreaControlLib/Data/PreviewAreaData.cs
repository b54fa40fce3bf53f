namespace WELTAREL.PreviewAreaControlLib.Data
{
    using System.Windows;
    using WELTAREL.PreviewAreaControlLib.Model;

    /// <summary>
    /// Defines the orientation of the displayed content.
    /// </summary>
    public enum EDisplayContentOrientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    /// <summary>
    /// Defines the kinds of preview.
    /// </summary>
    public enum EPreviewType
    {
        OnePageOrSpreadView = 0,
        BookletView = 1
    }

    /// <summary>
    /// Defines the rotation of the preview.
    /// </summary>
    public enum ERotationType
    {
        /// <summary>
        /// The value times 90 gives the named angle. For example, Rotate270 is 3, and 3 × 90 = 270.
        /// </summary>
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }

    /// <summary>
    /// Defines the side of a sheet.
    /// </summary>
    public enum ESheetSide
    {
        Front = 0,
        Back = 1
    }

    /// <summary>
    /// Defines the zoom modes.
    /// </summary>
    public enum EZoomType
    {
        FitWidth = 0,
        FitHeight = 1,
        FitPage = 2,
        Manual = 3
    }

    /// <summary>
    /// Describes the saved state of a preview area.
    /// </summary>
    public interface IPreviewAreaState
    {
        /// <summary>
        /// Document, offset, location and side are settable. Zoom, rotation and display mode are
        /// read-only once the state exists.
        /// </summary>
        WELTAREL.PreviewDocument.IPreviewDocument PreviewDocument { get; set; }

        EZoomType ZoomMode { get; }

        uint ZoomValue { get; }

        ERotationType RotateMode { get; }

        Point Offset { get; set; }

        EPreviewType DisplayMode { get; }

        int LocationIndex { get; set; }

        int LogicalSideNumberToShowWhenAvailable { get; set; }

        /// <summary>
        /// Carries the tool-tip flags along with the saved state, so restoring a state can restore
        /// which zoom states were visited.
        /// </summary>
        IToolTipStateModel ToolTipState { get; set; }
    }
}
