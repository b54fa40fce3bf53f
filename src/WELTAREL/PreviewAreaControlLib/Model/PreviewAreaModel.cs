namespace WELTAREL.PreviewAreaControlLib.Model
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using WELTAREL.PreviewAreaControlLib.Data;

    /// <summary>
    /// Describes how to handle the change of the display state.
    /// </summary>
    public delegate void DisplayStateChangedDelegate();

    /// <summary>
    /// Defines the kinds of document information.
    /// </summary>
    public enum EDocumentInfoType
    {
        /// <summary>
        /// The explicit values keep each kind's number fixed if members are reordered.
        /// </summary>
        MediaSize = 0,
        Copies = 1,
        Sort = 2,
        BindingPosition = 3,
        TonerSave = 4,
        ColorMode = 5,
        InputTray = 6,
        OutputTray = 7,
        CoverType = 8,
        MediaType = 9
    }

    /// <summary>
    /// Defines the rendering state of a preview.
    /// </summary>
    public enum EPreviewRenderStatus
    {
        /// <summary>
        /// NotRendered is zero, so a status that was never assigned reads as not rendered.
        /// </summary>
        NotRendered = 0,
        Rendering = 1,
        Rendered = 2
    }

    /// <summary>
    /// Describes an object that can be navigated.
    /// </summary>
    public interface INavigable : INotifyPropertyChanged, IDisposable
    {
        void GoTo(int locationIndex);

        /// <summary>
        /// Unlike GoTo, this returns a bool. Callers should check it rather than assume the page
        /// was reached.
        /// </summary>
        bool GoToLogicalPage(int logicalPageIndex);

        void GoToFirst();

        void GoToPrev();

        void GoToNext();

        void GoToLast();

        bool CanGoToPrev();

        bool CanGoToNext();

        object Current { get; }

        int LocationIndex { get; }

        int LogicalPageNumber { get; }

        event EventHandler LogicalPageNumberChanged;

        /// <summary>
        /// TotalCount and SelectedIndex each raise their own change event besides PropertyChanged,
        /// so listeners may subscribe to either.
        /// </summary>
        int TotalCount { get; }

        int SelectedIndex { get; set; }

        event EventHandler TotalCountChanged;

        event EventHandler SelectedIndexChanged;

        bool DoesCurrentNeedUpdating(object currentToBeConfirmed);
    }

    /// <summary>
    /// Describes a converter of location indexes.
    /// </summary>
    public interface INavigationConverter
    {
        int Convert(int locationIndex);
    }

    /// <summary>
    /// Describes the display state of a preview.
    /// </summary>
    public interface IPreviewDisplayStateModel : IResetable
    {
        /// <summary>
        /// Zoom steps are whole numbers, ZoomValue and the fit zooms are doubles, and ZoomTo takes
        /// a decimal. Converting double to decimal, decimal to double, or either to uint needs an
        /// explicit cast.
        /// </summary>
        uint[] ZoomList { get; }

        double FitPageZoom { get; }

        double FitWidthZoom { get; }

        double FitHeightZoom { get; }

        EZoomType ZoomMode { get; set; }

        double ZoomValue { get; set; }

        ERotationType RotateMode { get; set; }

        int Angle { get; }

        Point Offset { get; set; }

        Point OffsetMax { get; }

        bool IsVerticalScrollbarVisible { get; }

        bool IsHorizontalScrollbarVisible { get; }

        Size ViewAreaSize { get; set; }

        event DisplayStateChangedDelegate DisplayStateChanged;

        /// <summary>
        /// This is separate from Reset, which comes from IResetable. An implementer provides both.
        /// </summary>
        void SetToDefault();

        void Pan(Point deltaPointMovement);

        bool CanPan(Point deltaPointMovement);

        bool CanPanLeft();

        bool CanPanRight();

        bool CanPanDown();

        bool CanPanUp();

        void ZoomIn();

        void ZoomOut();

        void ZoomTo(decimal scale);

        void ZoomIn(Point focusPoint);

        void ZoomOut(Point focusPoint);

        void ResetZoom();

        bool CanZoomIn();

        bool CanZoomOut();

        /// <summary>
        /// Takes the same decimal as ZoomTo, so a scale can be tested before it is applied.
        /// </summary>
        bool CanZoomTo(decimal scale);

        bool CanResetRotation();

        void RotateLeft();

        void RotateRight();

        void Rotate180();

        void ResetRotation();
    }

    /// <summary>
    /// Describes an object that can be reset.
    /// </summary>
    public interface IResetable
    {
        bool CanReset { get; }

        void Reset();
    }

    /// <summary>
    /// Describes which zoom states have been visited for the tool tips.
    /// </summary>
    public interface IToolTipStateModel
    {
        /// <summary>
        /// Each flag is settable so that a saved IToolTipStateModel can be read back and written
        /// again.
        /// </summary>
        bool ZoomMaximumStateVisited { get; set; }

        bool ZoomActualStateVisited { get; set; }

        bool ZoomFitPageStateVisited { get; set; }

        bool ZoomFitWidthOrHeightStateVisited { get; set; }

        bool ZoomMinimumStateVisited { get; set; }
    }
}
