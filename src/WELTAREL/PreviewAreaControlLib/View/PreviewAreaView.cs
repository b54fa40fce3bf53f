namespace WELTAREL.PreviewAreaControlLib.View
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using WELTAREL.PreviewAreaControlLib.Model;
    using WELTAREL.PreviewAreaControlLib.ViewModel;

    /// <summary>
    /// Describes the view of a preview document.
    /// </summary>
    public interface IPreviewDocumentView : IZoom, IRotation, IOffset, INotifyPropertyChanged, IResetable
    {
        Size ViewAreaSize { get; set; }

        object DisplayedPages { get; set; }

        /// <summary>
        /// Uses EventHandler with sender and args, unlike the argument-less
        /// DisplayStateChangedDelegate on IPreviewDisplayStateModel. Forwarding one to the other
        /// needs an adapter.
        /// </summary>
        event EventHandler DisplayStateChanged;

        EPreviewRenderStatus RenderStatus { get; }
    }

    /// <summary>
    /// Defines where an element is placed.
    /// </summary>
    public enum PlacementMode
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
}
