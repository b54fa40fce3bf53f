/*
 * Models one simulated sheet for the preview area: it stores the sheet size, printable area,
 * visible area and image shift in unscaled units, and multiplies them by the shared preview scale
 * each time a property is read. The constructors chain from the shortest to the longest, so every
 * sheet ends up with a scale subscription and a style. When the scale reports a change, the sheet
 * raises change notifications for the scaled properties so that bindings read them again. Dispose
 * removes the scale subscription.
 */
namespace ChildSheetOffset
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Media;

    using WELTAREL.PreviewAreaControlLib.Model;
    using WELTAREL.PreviewAreaControlLib.ViewModel;
    using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;

    partial class SimulatedSheet : SimulationInfoCollection, IDisposable
    {
        /// <summary>
        /// These names are read once from the localization resources. OnScalePropertyChanged passes
        /// them as the property names in its change notifications, so a binding is refreshed only
        /// if its property name matches the text returned here.
        /// </summary>
        public static string WidthPropertyName = global::Localization.StringResources.WidthPropertyName();
        public static string HeightPropertyName = global::Localization.StringResources.HeightPropertyName();
        public static string ContentOffsetPropertyName = global::Localization.StringResources.ContentOffsetPropertyName();
        public static string PrintableAreaPropertyName = global::Localization.StringResources.PrintableAreaPropertyName();
        public static string PageInfoPropertyName = global::Localization.StringResources.PageInfoPropertyName();
        public static string VisibleAreaPropertyName = global::Localization.StringResources.VisibleAreaPropertyName();

        /// <summary>
        /// Unscaled sheet size, held in the same units as the printable and visible rectangles. The
        /// Width and Height getters multiply it by the current scale.
        /// </summary>
        private Size sheetSize;
        private PreviewScale scale;
        private ScrollOffsetViewModel imageShift;
        private Rect printableArea;
        private Rect visibleArea;
        /// <summary>
        /// Set by the first disposing call so that later calls skip the unsubscribe.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Use this constructor when only part of the sheet is visible. The other constructors
        /// leave the visible area as the whole sheet.
        /// </summary>
        public SimulatedSheet(Size sheetSize, PreviewScale scale, ScrollOffsetViewModel imageShift, Rect printableArea, ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, Brush borderBrush, Thickness borderThickness, Brush background, Rect visibleArea)
            : this(sheetSize, scale, imageShift, printableArea, pageInfo, borderBrush, borderThickness, background)
        {
            // Overrides the whole-sheet default visible area set by the chained constructor.
            this.visibleArea = visibleArea;
        }

        public SimulatedSheet(Size sheetSize, PreviewScale scale, ScrollOffsetViewModel imageShift, Rect printableArea, ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, Brush borderBrush, Thickness borderThickness, Brush background)
        {
            this.sheetSize = sheetSize;
            // The default rectangle starts at (0,0) and has the sheet's size, so the whole sheet
            // is visible.
            this.visibleArea = new Rect(sheetSize);
            this.scale = scale;
            // Subscribing to scale changes keeps the scaled properties current; Dispose must
            // unsubscribe or the scale keeps this sheet alive.
            this.scale.PropertyChanged += this.OnScalePropertyChanged;
            this.imageShift = imageShift;
            this.printableArea = printableArea;
            this.PageInfo = pageInfo;
            this.BorderBrush = borderBrush;
            this.BorderThickness = borderThickness;
            this.Background = background;
        }

        /// <summary>
        /// The default style is a 1-unit black border on a white background.
        /// </summary>
        public SimulatedSheet(Size sheetSize, PreviewScale scale, ScrollOffsetViewModel imageShift, Rect printableArea, ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo)
            : this(sheetSize, scale, imageShift, printableArea, pageInfo, Brushes.Black, new Thickness(1d), Brushes.White)
        {
        }

        public double Width
        {
            get
            {
                // For example, a sheet 800 wide at scale 0.5 gives 400.
                return this.sheetSize.Width * this.scale.Scale;
            }
        }

        public double Height
        {
            get
            {
                // For example, a sheet 600 high at scale 1.5 gives 900.
                return this.sheetSize.Height * this.scale.Scale;
            }
        }

        public Thickness ContentOffset
        {
            get
            {
                // Only left and top are used; the shift moves the content and does not pad the
                // right or bottom.
                return new Thickness(this.imageShift.HorizontalOffset * this.scale.Scale, this.imageShift.VerticalOffset * this.scale.Scale, 0d, 0d);
            }
        }

        public Geometry PrintableArea
        {
            get
            {
                // Builds a new geometry on every get, so the scale in use at that moment is
                // applied.
                return new RectangleGeometry(new Rect(this.printableArea.Left * this.scale.Scale, this.printableArea.Top * this.scale.Scale, this.printableArea.Width * this.scale.Scale, this.printableArea.Height * this.scale.Scale));
            }
        }

        public Geometry VisibleArea
        {
            get
            {
                // All four edges are scaled from the origin. For example, a visible area of
                // (10,20,100,50) at scale 2 gives (20,40,200,100).
                return new RectangleGeometry(new Rect(this.visibleArea.Left * this.scale.Scale, this.visibleArea.Top * this.scale.Scale, this.visibleArea.Width * this.scale.Scale, this.visibleArea.Height * this.scale.Scale));
            }
        }

        /// <summary>
        /// The style and page info are set only by the constructors. They do not depend on the
        /// scale, so no change notification is raised for them.
        /// </summary>
        public Brush BorderBrush
        {
            get;
            private set;
        }

        public Thickness BorderThickness
        {
            get;
            private set;
        }

        public Brush Background
        {
            get;
            private set;
        }

        public ObservableCollection<KeyValuePair<EDocumentInfoType, string>> PageInfo
        {
            get;
            private set;
        }

        public void Dispose()
        {
            // Passes true, so the scale handler is detached. Only the first call does anything.
            this.Dispose(true);
        }

        /// <summary>
        /// A new scale changes every scaled size, so their bindings are refreshed.
        /// </summary>
        private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raises one notification for each property whose getter multiplies by the scale.
            // PageInfo is not included because it does not use the scale.
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(WidthPropertyName));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(HeightPropertyName));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(ContentOffsetPropertyName));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(PrintableAreaPropertyName));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(VisibleAreaPropertyName));
        }

        private void Dispose(bool disposing)
        {
            // A call with false, or any repeated call, leaves the subscription and the flag
            // unchanged.
            if (disposing && !this.isDisposed)
            {
                this.scale.PropertyChanged -= this.OnScalePropertyChanged;
                this.isDisposed = true;
            }
        }
    }
}
