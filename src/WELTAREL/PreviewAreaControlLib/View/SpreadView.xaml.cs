namespace WELTAREL.PreviewAreaControlLib.View
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using WELTAREL.PreviewAreaControlLib.Data;
    using WELTAREL.PreviewAreaControlLib.Model;
    using WELTAREL.PreviewAreaControlLib.ViewModel;
    using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
    using WELTAREL.PreviewDocument.Settings;
    using WELTAREL.Rasterizer;

    public partial class SpreadView : UserControl, IPreviewDocumentView, IZoom, IRotation, IOffset, INotifyPropertyChanged, IResetable, IPreviewDisplayContentManager
    {
        #region static methods and data
        #region Zoom
        public static string ZoomValuePropertyName = "ZoomValue";
        public static string ZoomModePropertyName = "ZoomMode";
        #endregion Zoom

        #region Rotate
        public static string RotationModePropertyName = "RotationMode";
        #endregion Rotation

        #region Offset
        public static string OffsetValuePropertyName = "OffsetValue";
        public static string MaxOffsetValuePropertyName = "MaxOffsetValue";
        #endregion Offset

        #region Thumbnail
        public static string MarginAdjustmentPropertyName = "MarginAdjustment";
        #endregion Thumbnail

        #region Simulation
        public static string RegionASheetSidesPropertyName = "RegionASheetSides";
        public static string RegionBSheetSidesPropertyName = "RegionBSheetSides";
        #endregion Simulation

        #region Layout
        public static string LayoutOrientationPropertyName = "LayoutOrientation";
        #endregion Rotation

        /// <summary>
        /// These are the names raised again on every display state change. The region and layout
        /// names are left out because they change only when the displayed pages change.
        /// </summary>
        private static string[] providedProperties = 
        {
            ZoomValuePropertyName,
            ZoomModePropertyName,
            OffsetValuePropertyName,
            MaxOffsetValuePropertyName,
            RotationModePropertyName,
            MarginAdjustmentPropertyName,
        };

        /// <summary>
        /// Attached property for the rendering status - so that the picture of the page can be changes when rendering failed or spool not available.
        /// </summary>
        #region RenderStatusInt attached property
        /// <summary>
        /// This is its name
        /// </summary>
        public static string RenderStatusIntPropertyName = "RenderStatusInt";

        /// <summary>
        /// This is the attached dependency property definition
        /// </summary>
        public static readonly DependencyProperty RenderStatusIntProperty =
            DependencyProperty.RegisterAttached(SpreadView.RenderStatusIntPropertyName, typeof(int),
                typeof(SpreadView), new FrameworkPropertyMetadata(0, OnRenderStatusIntChanged));

        /// <summary>
        /// Gets or sets the render status as an integer.
        /// </summary>
        public int RenderStatusInt
        {
            get
            {
                return (int)this.GetValue(RenderStatusIntProperty);
            }
            set
            {
                this.SetValue(RenderStatusIntProperty, value);
            }
        }

        /// <summary>
        /// Callback function when it is changed.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void OnRenderStatusIntChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The render status is updated only until it first reaches Rendered. After that, later
            // Rendering events are ignored, so the view never falls back from a finished page.
            SpreadView s = obj as SpreadView;
            if (s != null && s.RenderStatus != (EPreviewRenderStatus)e.NewValue)
            {
                // from rendering to rendered

                if (s.RenderStatus != EPreviewRenderStatus.Rendered)
                {
                    // The animated int is cast straight to the enum, so the values set by
                    // CreateStatusSetAction must match EPreviewRenderStatus members.
                    s.RenderStatus = (EPreviewRenderStatus)e.NewValue;

                    if (s._propertyChanged != null)
                    {
                        // The notification names RenderStatus, not RenderStatusInt, because
                        // bindings read the enum property.
                        s._propertyChanged(s, new PropertyChangedEventArgs(SpreadView.RenderStatusPropertyName));
                    }
                }
            }
        }

        /// <summary>
        /// Create the trigger actions
        /// </summary>
        private void CreateStatusSetAction()
        {
            // create the start rendering event trigger action
            EventTrigger renderingTrigger = new EventTrigger();
            // The viewer's Rendering and Rendered routed events reach this control and fire
            // storyboards. In this way the status can be set from XAML-style triggers without any
            // code-behind handler.
            renderingTrigger.RoutedEvent = XpsFixedPageViewer.RenderingEvent;
            renderingTrigger.Actions.Add(this.CreateStatusSetAction(EPreviewRenderStatus.Rendering));
            this.Triggers.Add(renderingTrigger);

            // create the end rendering event trigger action
            EventTrigger renderedTrigger = new EventTrigger();
            renderedTrigger.RoutedEvent = XpsFixedPageViewer.RenderedEvent;
            renderedTrigger.Actions.Add(this.CreateStatusSetAction(EPreviewRenderStatus.Rendered));
            this.Triggers.Add(renderedTrigger);
        }

        /// <summary>
        /// Helper method to create the trigger action.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private TriggerAction CreateStatusSetAction(EPreviewRenderStatus status)
        {
            // A zero-duration Int32Animation jumps straight to the target value. It is the means
            // of setting a dependency property from an EventTrigger, which can only run trigger
            // actions.
            Int32Animation int32JumpAnimation = new Int32Animation();
            int32JumpAnimation.Duration = new Duration(new TimeSpan(0));
            int32JumpAnimation.To = (int)status;
            // The target is the attached RenderStatusInt property on this control. Its change
            // callback then copies the value into RenderStatus.
            int32JumpAnimation.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath(RenderStatusIntProperty));

            Storyboard sb = new Storyboard();

            sb.Children.Add(int32JumpAnimation);

            BeginStoryboard bs = new BeginStoryboard();
            bs.Storyboard = sb;
            return bs;
        }
        #endregion RenderStatusInt attached property

        /// <summary>
        /// Render Status attached property
        /// </summary>
        #region RenderStatus Property

        public static String RenderStatusPropertyName = "RenderStatus";

        /// <summary>
        /// The default is Rendering, so a page shows as in progress until a Rendered event arrives.
        /// </summary>
        public static readonly DependencyProperty RenderStatusProperty =
            DependencyProperty.RegisterAttached(SpreadView.RenderStatusPropertyName, typeof(EPreviewRenderStatus),
                typeof(SpreadView), new FrameworkPropertyMetadata(EPreviewRenderStatus.Rendering));

        /// <summary>
        /// Gets or sets the render status.
        /// </summary>
        public EPreviewRenderStatus RenderStatus
        {
            get
            {
                return (EPreviewRenderStatus)this.GetValue(RenderStatusProperty);
            }
            set
            {
                this.SetValue(RenderStatusProperty, value);
            }
        }

        #endregion
        #endregion static methods and data

        #region fields
        private PreviewScale _previewScale;
        private TwoPagePreviewDisplayStateModel _stateModel;
        private IPreviewDisplayContentManager _contentManager;
        private BindingPositionEnum _bindingPosition;
        private DisplayedPage[] _displayedPages = null;
        private DisplayedSheetSideInfo[] _sheetSideInfos;
        private PropertyChangedEventHandler _propertyChanged;
        private EventHandler _displayStateChanged;
        private Size _viewAreaSize;
        private const double halfmmWidth = 1.0;
        #endregion fields

        #region constructor with logic
        /// <summary>
        /// Constructor of the spread view
        /// </summary>
        /// <param name="displayedPages"></param>
        public SpreadView(DisplayedPage[] displayedPages)
        {
            // The two slots must exist before InitDataModelViewModels fills them. Index 0 and 1
            // are the two sides of the spread.
            _sheetSideInfos = new DisplayedSheetSideInfo[2];
            _viewAreaSize = new Size(0, 0);
            this.InitializeComponent();
            this.DataContext = this;
            // The scale object must exist before InitDataModelViewModels, because every device
            // simulation view model is built with it.
            _previewScale = new PreviewScale();
            _displayedPages = displayedPages;
            // This must run before the state model is created, because the one-page model is given
            // the BindingPosition computed here.
            this.InitDataModelViewModels();
            // A two-element array with one null entry means only one side of the spread has a
            // page. That case gets its own state model; any other input uses the two-page model.
            if (displayedPages.Length == 2 && (displayedPages[0] == null || displayedPages[1] == null))
            {
                _stateModel = new OnePageSpreadViewDisplayStateModel(this, displayedPages, PreviewAreaViewConstants.SpreadViewMarginSize, this.BindingPosition);
            }
            else
            {
                _stateModel = new TwoPagePreviewDisplayStateModel(this);
            }

            // Every zoom, rotate or pan change in the state model comes back through this handler,
            // which refreshes the scale and the bound properties.
            _stateModel.DisplayStateChanged += new DisplayStateChangedDelegate(_stateModel_DisplayStateChanged);

            this.CreateStatusSetAction();
        }
        #endregion constructor with logic

        #region other methods

        #region IPreviewDocumentView Members

        public object DisplayedPages
        {
            get
            {
                return _displayedPages;
            }
            set
            {
                // A value that is not a DisplayedPage array sets the field to null and skips
                // rebuilding, so the previous view models stay in place.
                _displayedPages = value as DisplayedPage[];
                if (_displayedPages != null)
                {
                    this.InitDataModelViewModels();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized add and remove lock on this instance, so subscribing from several
            // threads cannot lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _propertyChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _propertyChanged -= value;
            }
        }
        #endregion

        #region IZoom members

        /// <summary>
        /// Creates the 2 page view content manager.
        /// </summary>
        private void InitDataModelViewModels()
        {
            // The binding position must be known before the loop, because RegionAInfo and
            // RegionBInfo below choose their slots from it.
            _bindingPosition = this.GetBindingPosition(_displayedPages);
            WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo tempSheetSideInfo;

            // Create the 2 page view for the region and sheet side
            for (int i = 0; i < _displayedPages.Length; i++)
            {
                this.CreatePreviewSheetSideInfo(_displayedPages[i], out tempSheetSideInfo);
                _sheetSideInfos[i] = tempSheetSideInfo;
            }
            // Sizes are passed in region order, not page order. With binding on the right or
            // bottom, page 1 comes first.
            Size[] sheetSideSizes = new Size[] { RegionAInfo.SheetSideSize, RegionBInfo.SheetSideSize };
            _contentManager = new TwoPageViewContentManager(
                sheetSideSizes,
                this.ViewAreaSize,
                PreviewAreaViewConstants.SpreadViewMarginSize,
                this.LayoutOrientation,
                4.0,
                13.0,
                13.0);
            // The region collections have been replaced, so bindings to them are refreshed here.
            this.OnPropertyChanged(RegionASheetSidesPropertyName);
            this.OnPropertyChanged(RegionBSheetSidesPropertyName);
        }

        /// <summary>
        /// Gets the binding position given two pages shown.
        /// </summary>
        /// <value>The binding position.</value>
        private BindingPositionEnum BindingPosition
        {
            get
            {
                return _bindingPosition;
            }
            set
            {
                _bindingPosition = value;
            }
        }

        /// <summary>
        /// Indexer to Region A - the first page
        /// </summary>
        /// <value>The region A info.</value>
        private int RegionAIndex
        {
            get
            {
                // Left or top binding keeps page order, so page 0 is region A. Right or bottom
                // binding reverses it, so page 1 is shown first.
                if (this.BindingPosition == BindingPositionEnum.Left ||
                    this.BindingPosition == BindingPositionEnum.Top)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Indexer to Region B - the second page
        /// </summary>
        /// <value>The region B info.</value>
        private int RegionBIndex
        {
            get
            {
                // This is always the other slot from RegionAIndex.
                if (this.BindingPosition == BindingPositionEnum.Left ||
                    this.BindingPosition == BindingPositionEnum.Top)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the layout orientation of the control.
        /// </summary>
        /// <value>The layout orientation.</value>
        public EDisplayContentOrientation LayoutOrientation
        {
            get
            {
                // Left or right binding places the two sides side by side. Top or bottom binding
                // stacks them.
                if (_bindingPosition == BindingPositionEnum.Left ||
                    _bindingPosition == BindingPositionEnum.Right)
                {
                    return EDisplayContentOrientation.Horizontal;
                }
                else
                {
                    return EDisplayContentOrientation.Vertical;
                }
            }
        }

        /// <summary>
        /// Gets the information of region A
        /// </summary>
        /// <value>The region A sheet sides.</value>
        private WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo RegionAInfo
        {
            get
            {
                return _sheetSideInfos[this.RegionAIndex];
            }
        }

        /// <summary>
        /// Gets the information of region B
        /// </summary>
        /// <value>The region B sheet sides.</value>
        private WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo RegionBInfo
        {
            get
            {
                return _sheetSideInfos[this.RegionBIndex];
            }
        }

        /// <summary>
        /// Gets the region A sheet sides.
        /// </summary>
        /// <value>The region A sheet sides.</value>
        public SimulationInfoCollection RegionASheetSides
        {
            get
            {
                return this.RegionAInfo.SheetSideSimulationInfo;
            }
        }

        /// <summary>
        /// Gets the region B sheet sides.
        /// </summary>
        /// <value>The region B sheet sides.</value>
        public SimulationInfoCollection RegionBSheetSides
        {
            get
            {
                return this.RegionBInfo.SheetSideSimulationInfo;
            }
        }

        public Size ViewAreaSize
        {
            get
            {
                return _viewAreaSize;
            }
            set
            {
                _viewAreaSize = value;
                // The state model is told too, so the fit zooms and scroll limits follow the new
                // area. This setter needs _stateModel, so it cannot be used before the constructor
                // has made the model.
                _stateModel.ViewAreaSize = value;
            }
        }

        /// <summary>
        /// Occurs when the display state changes.
        /// </summary>
        public event EventHandler DisplayStateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _displayStateChanged += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _displayStateChanged -= value;
            }
        }

        /// <summary>
        /// Gets the list of zoom list.
        /// </summary>
        /// <value>The list of zoom list.</value>
        public uint[] ZoomList
        {
            get
            {
                return _stateModel.ZoomList;
            }
        }

        /// <summary>
        /// Gets or sets the zoom mode.
        /// </summary>
        /// <value>The zoom mode.</value>
        public EZoomType ZoomMode
        {
            get
            {
                return _stateModel.ZoomMode;
            }
            set
            {
                _stateModel.ZoomMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        /// <value>The zoom value.</value>
        public uint ZoomValue
        {
            get
            {
                // The state model's scale is exposed as an unsigned integer in thousandths,
                // rounded. For example, 1.2345 becomes 1235.
                return (uint)(Math.Round(_stateModel.ZoomValue * 1000));
            }
            set
            {
                // This is the inverse of the getter. For example, 1500 becomes a scale of 1.5.
                _stateModel.ZoomValue = ((double)value) / 1000.0;
            }
        }

        /// <summary>
        /// Gets the zoom value to fit to page.
        /// </summary>
        /// <value>The zoom value fit to page.</value>
        public uint FitPageZoom
        {
            get
            {
                // This truncates rather than rounds. For example, a scale of 0.9996 becomes 999.
                return (uint)(_stateModel.FitPageZoom * 1000);
            }
        }

        /// <summary>
        /// Gets the zoom value to fit to width.
        /// </summary>
        /// <value>The zoom value fit to width.</value>
        public uint FitWidthZoom
        {
            get
            {
                return (uint)(_stateModel.FitWidthZoom * 1000);
            }
        }

        /// <summary>
        /// Gets the zoom value fit to height.
        /// </summary>
        /// <value>The zoom value fit to height.</value>
        public uint FitHeightZoom
        {
            get
            {
                return (uint)(_stateModel.FitHeightZoom * 1000);
            }
        }

        /// <summary>
        /// Gets the minimum zoom value.
        /// </summary>
        /// <value>The zoom value minimum.</value>
        public uint ZoomValueMin
        {
            get
            {
                // This assumes ZoomList is sorted in ascending order, so the first and last
                // entries are the limits.
                return _stateModel.ZoomList[0];
            }
        }

        /// <summary>
        /// Gets the maximum zoom value.
        /// </summary>
        /// <value>The zoom value maximum.</value>
        public uint ZoomValueMax
        {
            get
            {
                return _stateModel.ZoomList[_stateModel.ZoomList.Length - 1];
            }
        }

        /// <summary>
        /// Zooms in
        /// </summary>
        public void ZoomIn()
        {
            _stateModel.ZoomIn();
        }

        /// <summary>
        /// Zooms out.
        /// </summary>
        public void ZoomOut()
        {
            _stateModel.ZoomOut();
        }

        /// <summary>
        /// Zooms to a scale of 100.
        /// </summary>
        /// <param name="scale">Scale of 100.</param>
        public void ZoomTo(uint scale)
        {
            // The scale is in thousandths, like ZoomValue. For example, 2000 zooms to 2.0. It is
            // passed as a decimal to avoid binary rounding of the division.
            _stateModel.ZoomTo((decimal)scale / 1000);
        }

        /// <summary>
        /// Zooms in with a focus point
        /// </summary>
        /// <param name="focusPoint"></param>
        public void ZoomIn(System.Windows.Point focusPoint)
        {
            _stateModel.ZoomIn(focusPoint);
        }

        /// <summary>
        /// Zooms out with a focus point
        /// </summary>
        /// <param name="focusPoint"></param>
        public void ZoomOut(System.Windows.Point focusPoint)
        {
            _stateModel.ZoomOut(focusPoint);
        }

        /// <summary>
        /// Determines whether this instance can zoom in.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can zoom in; otherwise, <c>false</c>.
        /// </returns>
        public bool CanZoomIn()
        {
            return _stateModel.CanZoomIn();
        }

        /// <summary>
        /// Determines whether this instance can zoom out.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can zoom out; otherwise, <c>false</c>.
        /// </returns>
        public bool CanZoomOut()
        {
            return _stateModel.CanZoomOut();
        }

        /// <summary>
        /// Determines whether this instance can zoom to a scale of 100.
        /// </summary>
        /// <param name="scale">Scale of 100.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can zoom to the specified scale; otherwise, <c>false</c>.
        /// </returns>
        public bool CanZoomTo(uint scale)
        {
            return _stateModel.CanZoomTo((decimal)scale / 1000);
        }
        #endregion IZoom members

        #region IRotation members
        /// <summary>
        /// Gets or sets the rotation mode.
        /// </summary>
        /// <value>The rotation mode.</value>
        public WELTAREL.PreviewAreaControlLib.Data.ERotationType RotationMode
        {
            get
            {
                return _stateModel.RotateMode;
            }
            set
            {
                _stateModel.RotateMode = value;
            }
        }

        /// <summary>
        /// Gets the rotation angle.
        /// </summary>
        /// <value>The rotation angle.</value>
        public int RotationAngle
        {
            get
            {
                return _stateModel.Angle;
            }
        }

        /// <summary>
        /// Rotates the to the left.
        /// </summary>
        public void RotateLeft()
        {
            _stateModel.RotateLeft();
        }

        /// <summary>
        /// Rotates to the right.
        /// </summary>
        public void RotateRight()
        {
            _stateModel.RotateRight();
        }

        /// <summary>
        /// Rotates to 180.
        /// </summary>
        public void Rotate180()
        {
            _stateModel.Rotate180();
        }

        /// <summary>
        /// Resets the rotation.
        /// </summary>
        public void ResetRotation()
        {
            _stateModel.ResetRotation();
        }

        /// <summary>
        /// Determines whether this instance can reset rotation.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can reset rotation; otherwise, <c>false</c>.
        /// </returns>
        public bool CanResetRotation()
        {
            return _stateModel.CanResetRotation();
        }
        #endregion IRotation members

        #region IOffset members
        /// <summary>
        /// Pans the specified delta point movement.
        /// </summary>
        /// <param name="deltaPointMovement">The delta point movement.</param>
        public void Pan(System.Windows.Point deltaPointMovement)
        {
            _stateModel.Pan(deltaPointMovement);
        }

        /// <summary>
        /// Determines whether this instance can pan the specified delta point movement.
        /// </summary>
        /// <param name="deltaPointMovement">The delta point movement.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can pan the specified delta point movement; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPan(System.Windows.Point deltaPointMovement)
        {
            return _stateModel.CanPan(deltaPointMovement);
        }

        /// <summary>
        /// Determines whether this instance can pan left.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can pan left; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPanLeft()
        {
            return _stateModel.CanPanLeft();
        }

        /// <summary>
        /// Determines whether this instance can pan right.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can pan right; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPanRight()
        {
            return _stateModel.CanPanRight();
        }

        /// <summary>
        /// Determines whether this instance can pan down.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can pan down; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPanDown()
        {
            return _stateModel.CanPanDown();
        }

        /// <summary>
        /// Determines whether this instance can pan up.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can pan up; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPanUp()
        {
            return _stateModel.CanPanUp();
        }

        /// <summary>
        /// Gets or sets the offset value.
        /// </summary>
        /// <value>The offset value.</value>
        public System.Windows.Point OffsetValue
        {
            get
            {
                return _stateModel.Offset;
            }
            set
            {
                // NaN and infinite offsets are dropped silently, so the state model only ever
                // receives finite coordinates.
                if (!Double.IsNaN(value.X) &&
                    !Double.IsNaN(value.Y) &&
                    !Double.IsNegativeInfinity(value.X) &&
                    !Double.IsNegativeInfinity(value.Y) &&
                    !Double.IsPositiveInfinity(value.X) &&
                    !Double.IsPositiveInfinity(value.Y))
                {
                    _stateModel.Offset = value;
                }
            }
        }

        /// <summary>
        /// Gets the max offset value.
        /// </summary>
        /// <value>The max offset value.</value>
        public System.Windows.Point MaxOffsetValue
        {
            get
            {
                return _stateModel.OffsetMax;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is vertical scrollbar visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is vertical scrollbar visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVerticalScrollbarVisible
        {
            get
            {
                return _stateModel.IsVerticalScrollbarVisible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is horizontal scrollbar visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is horizontal scrollbar visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsHorizontalScrollbarVisible
        {
            get
            {
                return _stateModel.IsHorizontalScrollbarVisible;
            }
        }

        /// <summary>
        /// Tells whether it is currently reset.
        /// </summary>
        /// <value><c>true</c> if this instance can reset; otherwise, <c>false</c>.</value>
        public bool CanReset
        {
            get
            {
                return _stateModel.CanReset;
            }
        }

        /// <summary>
        /// Resets the view's current state.
        /// </summary>
        public void Reset()
        {
            _stateModel.Reset();
        }
        #endregion IOffset members

        #region Thumbnail interface
        /// <summary>
        /// Gets the margin adjustment.
        /// </summary>
        /// <value>The margin adjustment.</value>
        public Thickness MarginAdjustment
        {
            get
            {
                // Only left and top are adjusted; right and bottom are always zero.
                return new Thickness(_stateModel.MarginAdjustmentLeft, _stateModel.MarginAdjustmentTop, 0, 0);
            }
        }
        #endregion Thumbnail interface

        /// <summary>
        /// Delegate for the display state changed method
        /// </summary>
        private void _stateModel_DisplayStateChanged()
        {
            // The shared scale is updated before listeners run, so the device simulation view
            // models already see the new zoom when the events fire.
            _previewScale.Scale = _stateModel.ZoomValue;
            if (_displayStateChanged != null)
            {
                _displayStateChanged(this, new EventArgs());
            }

            // Every state-dependent property is raised, because one change such as zoom can move
            // the offset, its maximum and the margin together.
            foreach (string propName in providedProperties)
            {
                this.OnPropertyChanged(propName);
            }
        }

        /// <summary>
        /// Initialize preview sheet side
        /// </summary>
        /// <param name="displayedPage"></param>
        /// <param name="sheetSideInfo"></param>
        private void CreatePreviewSheetSideInfo(DisplayedPage displayedPage, out WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo sheetSideInfo)
        {
            // A missing page yields an empty info object rather than null, so the region
            // properties can always be read.
            if (displayedPage != null)
            {
                DeviceSimulationViewModel deviceSimulationViewModel = new DeviceSimulationViewModel(displayedPage.PreviewDocumentSheet, displayedPage.SheetSide, _previewScale);
                sheetSideInfo = new WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo(
                    deviceSimulationViewModel.ViewableSheetSides,
                    deviceSimulationViewModel.ViewableSheetSideSize);
            }
            else
            {
                sheetSideInfo = new WELTAREL.PreviewAreaControlLib.ViewModel.DisplayedSheetSideInfo();
            }
        }

        /// <summary>
        /// Gets the binding position
        /// </summary>
        /// <param name="displayedPages"></param>
        /// <returns></returns>
        private BindingPositionEnum GetBindingPosition(DisplayedPage[] displayedPages)
        {
            // Left is the default when no page carries a document sheet, for example when every
            // entry is null.
            BindingPositionEnum bindingPosition = BindingPositionEnum.Left;
            BindingPositionSetting setting;
            foreach (DisplayedPage page in displayedPages)
            {
                // The first page that has a sheet decides the binding position for the whole
                // spread; later pages are not checked.
                if (page != null && page.PreviewDocumentSheet != null)
                {
                    setting = page.PreviewDocumentSheet.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
                    bindingPosition = setting.BindingPosition;
                    break;
                }
            }
            return bindingPosition;
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region IPreviewDisplayContentManager Members

        /// <summary>
        /// Returns the size of the viewport available to each sheet. This size includes any space the content has to be margined from the orientation edges.
        /// </summary>
        /// <returns>Size available to the front/back sheet</returns>
        public Size GetViewportSize()
        {
            return ViewAreaSize;
        }

        /// <summary>
        /// Get the size of the viewport available given the size of the complete area available and whether a vertical and horizontal scrollbars will be available.
        /// </summary>
        /// <param name="viewport">Size of the viewport</param>
        /// <param name="withVerticalScrollbar">If true, assume there will be a vertical scrollbar</param>
        /// <param name="withHorizontalScrollbar">If true, assume a there will be a horizontal scrollbar</param>
        /// <returns>The size of the viewport assume a vertical and/or horizontal scrollbar</returns>
        public Size GetResultingViewportSize(Size viewport, WELTAREL.PreviewAreaControlLib.Data.ERotationType rotateMode, double zoomValue, out bool withVerticalScrollbar, out bool withHorizontalScrollbar)
        {
            // The outputs are cleared first, so that callers get no scrollbars when there is no
            // content manager.
            withVerticalScrollbar = false;
            withHorizontalScrollbar = false;
            if (_contentManager != null)
            {
                return _contentManager.GetResultingViewportSize(viewport, rotateMode, zoomValue, out withVerticalScrollbar, out withHorizontalScrollbar);
            }
            // Without a content manager, the passed viewport is ignored and the current view area
            // is returned.
            return GetViewportSize();
        }

        /// <summary>
        /// Gets size of the sheet(s) to be displayed and the center location
        /// </summary>
        /// <param name="scale">Scale of the sheet to be displayed in the viewport</param>
        /// <param name="contentSize">Size of the content to be shown in the viewport</param>
        /// <param name="centerLocation">Center location of the sheet to be displayed in the viewport</param>
        public void GetContentSize(double scale, ERotationType rotateMode, out Size contentSize, out Point centerLocation)
        {
            if (_contentManager != null)
            {
                _contentManager.GetContentSize(scale, rotateMode, out contentSize, out centerLocation);
                return;
            }
            // Without a content manager, the content size is empty and centred at the origin.
            contentSize = new Size(0, 0);
            centerLocation = new Point();
        }

        /// <summary>
        /// Calculates the scale for fit to page given the viewport size
        /// </summary>
        /// <param name="viewport">Size of the viewport</param>
        /// <param name="rotateMode">Angle to calculate the content in in the viewport</param>
        /// <returns>The scale of the content to fit the viewport</returns>
        public double GetFitToPageScale(Size viewport, WELTAREL.PreviewAreaControlLib.Data.ERotationType rotateMode)
        {
            // A zero or negative viewport, for example before the first layout, gives a neutral
            // scale of 1.0 instead of reaching the manager.
            if (_contentManager != null && Validate(viewport))
            {
                return _contentManager.GetFitToPageScale(viewport, rotateMode);
            }
            return 1.0;
        }

        /// <summary>
        /// Calculate the scale to fit the content to the viewport width
        /// </summary>
        /// <param name="viewport">Size of the viewport</param>
        /// <returns>The zoom value to fit the content to the viewport width</returns>
        public double GetFitToWidthScale(Size viewport, WELTAREL.PreviewAreaControlLib.Data.ERotationType rotateMode)
        {
            if (_contentManager != null && Validate(viewport))
            {
                return _contentManager.GetFitToWidthScale(viewport, rotateMode);
            }
            return 1.0;
        }

        /// <summary>
        /// Calculate the scale to fit the content to the viewport height
        /// </summary>
        /// <param name="viewport">Size of the viewport</param>
        /// <returns>The zoom value to fit the content to the viewport height</returns>
        public double GetFitToHeightScale(Size viewport, WELTAREL.PreviewAreaControlLib.Data.ERotationType rotateMode)
        {
            if (_contentManager != null && Validate(viewport))
            {
                return _contentManager.GetFitToHeightScale(viewport, rotateMode);
            }
            return 1.0;
        }

        /// <summary>
        /// Get the content position after zoom change
        /// </summary>
        /// <param name="contentSizePoint">Content position prior to zoom change</param>
        /// <param name="currentZoomValue">Zoom value prior to zoom change</param>
        /// <param name="newZoomValue">Zoom value after zoom change</param>
        /// <returns>Position on the content post zoom change that should be aligned pre and post zoom change</returns>
        public System.Windows.Point GetEquivalentContentSizePointAfterZoomChange(System.Windows.Point contentSizePoint, WELTAREL.PreviewAreaControlLib.Data.ERotationType rotateMode, double currentZoomValue, double newZoomValue)
        {
            if (_contentManager != null)
            {
                return _contentManager.GetEquivalentContentSizePointAfterZoomChange(contentSizePoint, rotateMode, currentZoomValue, newZoomValue);
            }
            // Without a content manager, every point maps to the origin.
            return new Point();
        }

        private bool Validate(Size viewportSize)
        {
            // Both sides must be strictly positive; an empty size counts as invalid.
            return viewportSize.Width > 0 && viewportSize.Height > 0;
        }
        #endregion
        #endregion other methods
    }
}
