/*
 * Declares the ViewModel contracts the preview view is built from: sheet navigation, panning,
 * rotation and zoom, each also an INotifyPropertyChanged. It also declares a content manager that
 * computes viewport size, content size and fit scales for a given rotation. IPreviewDocumentView
 * combines IZoom, IRotation and IOffset into one view contract. Many of the actions come with a
 * Can method that reports whether they may run now.
 */
namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    using System.ComponentModel;
    using System.Windows;
    using WELTAREL.PreviewAreaControlLib.Data;

    /// <summary>
    /// Describes navigation through the sheets.
    /// </summary>
    public interface INavigation : INotifyPropertyChanged
    {
        void GoToFirst();

        void GoToLast();

        void GoToNext();

        void GoToPrevious();

        /// <summary>
        /// Pages are addressed by an unsigned number here, while GoToSheetSide addresses a sheet by
        /// its index together with its front or back side.
        /// </summary>
        void GoToPage(uint pageNum);

        void GoToSheetSide(int sheetIndex, ESheetSide sheetSide);

        bool CanGoToFirst();

        bool CanGoToLast();

        bool CanGoToNext();

        bool CanGoToPrevious();

        int SheetIndex { get; set; }

        ESheetSide SheetSide { get; set; }
    }

    /// <summary>
    /// Describes panning of the view.
    /// </summary>
    public interface IOffset : INotifyPropertyChanged
    {
        void Pan(Point deltaPointMovement);

        /// <summary>
        /// Takes the same delta as Pan, so a caller can test a movement before applying it; the
        /// four directional checks take no argument.
        /// </summary>
        bool CanPan(Point deltaPointMovement);

        bool CanPanLeft();

        bool CanPanRight();

        bool CanPanDown();

        bool CanPanUp();

        Point OffsetValue { get; set; }

        Point MaxOffsetValue { get; }

        bool IsVerticalScrollbarVisible { get; }

        bool IsHorizontalScrollbarVisible { get; }
    }

    /// <summary>
    /// Describes the sizes and scales of the displayed content.
    /// </summary>
    public interface IPreviewDisplayContentManager
    {
        Size GetViewportSize();

        /// <summary>
        /// Returns the resulting viewport size for the given rotation and zoom value, and reports
        /// through two out flags whether a vertical and a horizontal scrollbar are needed; IOffset
        /// exposes flags of the same names as properties.
        /// </summary>
        Size GetResultingViewportSize(Size viewport, ERotationType rotateMode, double zoomValue, out bool withVerticalScrollbar, out bool withHorizontalScrollbar);

        /// <summary>
        /// Both results come back through out parameters: the content size at the given scale and
        /// rotation, and a center location.
        /// </summary>
        void GetContentSize(double scale, ERotationType rotateMode, out Size contentSize, out Point centerLocation);

        /// <summary>
        /// The fit scales here are doubles computed from a viewport and rotation, while IZoom
        /// exposes FitPageZoom, FitWidthZoom and FitHeightZoom as uint.
        /// </summary>
        double GetFitToPageScale(Size viewport, ERotationType rotateMode);

        double GetFitToWidthScale(Size viewport, ERotationType rotateMode);

        double GetFitToHeightScale(Size viewport, ERotationType rotateMode);

        /// <summary>
        /// Takes a point measured against the content at currentZoomValue and the new zoom value,
        /// and returns the equivalent point for the given rotation.
        /// </summary>
        Point GetEquivalentContentSizePointAfterZoomChange(Point contentSizePoint, ERotationType rotateMode, double currentZoomValue, double newZoomValue);
    }

    /// <summary>
    /// Describes rotation of the view.
    /// </summary>
    public interface IRotation : INotifyPropertyChanged
    {
        ERotationType RotationMode { get; set; }

        int RotationAngle { get; }

        void RotateLeft();

        void RotateRight();

        void Rotate180();

        void ResetRotation();

        bool CanResetRotation();
    }

    /// <summary>
    /// Describes zooming of the view.
    /// </summary>
    public interface IZoom : INotifyPropertyChanged
    {
        /// <summary>
        /// Zoom values in this interface are unsigned integers, with ZoomValueMin and ZoomValueMax
        /// alongside, whereas IPreviewDisplayStateModel uses double zoom values and a decimal scale
        /// for ZoomTo.
        /// </summary>
        uint[] ZoomList { get; }

        uint ZoomValueMin { get; }

        uint ZoomValueMax { get; }

        EZoomType ZoomMode { get; set; }

        uint ZoomValue { get; set; }

        uint FitPageZoom { get; }

        uint FitWidthZoom { get; }

        uint FitHeightZoom { get; }

        void ZoomIn();

        void ZoomOut();

        void ZoomTo(uint scale);

        /// <summary>
        /// These overloads take a focus point; only the parameterless ZoomIn and ZoomOut have
        /// matching Can checks.
        /// </summary>
        void ZoomIn(Point focusPoint);

        void ZoomOut(Point focusPoint);

        bool CanZoomIn();

        bool CanZoomOut();

        bool CanZoomTo(uint scale);
    }

    /// <summary>
    /// Defines the kinds of zoom values.
    /// </summary>
    public enum ZoomValueType
    {
        /// <summary>
        /// The six kinds correspond in name to the five visited flags of IToolTipStateModel, with
        /// FitWidth and FitHeight sharing ZoomFitWidthOrHeightStateVisited.
        /// </summary>
        Minimum = 0,
        Maximum = 1,
        FitPage = 2,
        FitWidth = 3,
        FitHeight = 4,
        ActualSize = 5
    }
}

namespace WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation
{
    /// <summary>
    /// Defines how logical pages are laid out.
    /// </summary>
    public enum ELogicalPageLayout
    {
        SideBySide = 0,
        Overlap = 1
    }
}
