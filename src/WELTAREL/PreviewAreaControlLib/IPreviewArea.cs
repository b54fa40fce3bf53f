/*
 * Declares the contract of the document preview control: moving by sheet, logical page or location
 * index, zoom, rotation, panning, and one-page versus spread display. Most actions come as a
 * method paired with a Can method of the same name that reports whether the action may run now.
 * Several values, such as display mode, offset, rotation and zoom, have a matching
 * DependencyPropertyChangedEventHandler event. The whole view state can be read out and restored
 * through IPreviewAreaState.
 */
namespace WELTAREL.PreviewAreaControlLib
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using WELTAREL.PreviewAreaControlLib.Data;
    using WELTAREL.PreviewDocument;

    /// <summary>
    /// Describes the area showing the preview of a document.
    /// </summary>
    public interface IPreviewArea
    {
        /// <summary>
        /// Saving to an image is the one action exposed as an ICommand rather than a method, so its
        /// availability comes from the command's own CanExecute.
        /// </summary>
        ICommand SaveToImage { get; }

        bool CanFitToHeight();

        bool CanFitToPage();

        bool CanFitToWidth();

        bool CanGoToFirstSheet();

        bool CanGoToLastSheet();

        bool CanGoToNextSheet();

        bool CanGoToPrevSheet();

        bool CanOnePageView();

        bool CanPanDown();

        bool CanPanLeft();

        bool CanPanRight();

        bool CanPanUp();

        bool CanResetRotation();

        bool CanRotate180();

        bool CanRotate270ClockWise();

        bool CanRotate90ClockWise();

        /// <summary>
        /// Unlike the other Can methods, this check takes the same uint value that SetManualZoom
        /// would receive, so its answer may depend on that value.
        /// </summary>
        bool CanSetManualZoom(uint zoomValue);

        bool CanSpreadView();

        bool CanZoomIn();

        bool CanZoomOut();

        void Clear();

        EPreviewType DisplayMode { get; set; }

        event DependencyPropertyChangedEventHandler DisplayModeChanged;

        void FitToHeight();

        void FitToPage();

        void FitToWidth();

        /// <summary>
        /// Pairs with SetPreviewAreaState; the returned state carries the document, zoom, rotation,
        /// offset, display mode, location index, side number and tool tip state.
        /// </summary>
        IPreviewAreaState GetPreviewAreaState();

        void GoTo(int locationIndex);

        void GoToFirstSheet();

        void GoToLastSheet();

        /// <summary>
        /// Takes a logical page number, whereas GoTo takes a location index; the two positions are
        /// read back separately through LogicalPageNumber and LocationIndex.
        /// </summary>
        void GoToLogicalPage(int pageNum);

        void GoToNextSheet();

        void GoToPrevSheet();

        void InitializeComponent();

        int LogicalPageNumber { get; }

        int LocationIndex { get; }

        int LogicalSideNumberToShowWhenAvailable { get; set; }

        event DependencyPropertyChangedEventHandler LocationIndexChanged;

        Point OffsetValue { get; set; }

        event DependencyPropertyChangedEventHandler OffsetValueChanged;

        void OnePageView();

        void PanDown();

        void PanLeft();

        void PanRight();

        void PanUp();

        /// <summary>
        /// This property has no setter, so the document is replaced through SetPreviewDocument.
        /// </summary>
        IPreviewDocument PreviewDocument { get; }

        event DependencyPropertyChangedEventHandler PreviewDocumentChanged;

        event EventHandler<RenderStatusEventArgs> RenderStatusChanged;

        void ResetRotation();

        void Rotate180();

        void Rotate270ClockWise();

        void Rotate90ClockWise();

        ERotationType RotateMode { get; }

        event DependencyPropertyChangedEventHandler RotateModeChanged;

        void SetManualZoom(uint zoomValue);

        void SetPreviewAreaState(IPreviewAreaState previewAreaState);

        void SetPreviewDocument(IPreviewDocument previewDocument);

        void SpreadView();

        void ZoomIn();

        /// <summary>
        /// ZoomMode can be assigned directly, but ZoomValue has no setter; a numeric zoom goes
        /// through SetManualZoom, ZoomIn or ZoomOut.
        /// </summary>
        EZoomType ZoomMode { get; set; }

        event DependencyPropertyChangedEventHandler ZoomModeChanged;

        void ZoomOut();

        uint ZoomValue { get; }

        event DependencyPropertyChangedEventHandler ZoomValueChanged;
    }
}
