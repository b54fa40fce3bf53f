using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PreviewAreaControlLib.View;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using System.IO;
using WELTAREL.PrintPreview.Localization;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using System.Linq;
using System.ComponentModel;

using size = System.Double;


namespace WELTAREL.PreviewAreaControlLib
{
    /// <summary>
    /// Interaction logic for PreviewArea.xaml
    /// </summary>
    public partial class PreviewArea : UserControl, IPreviewArea
    {
        /// <summary>
        /// These names are passed to the DependencyProperty registrations below, so they are the
        /// names WPF reports for these properties in change notifications and binding errors.
        /// </summary>
        public const string PageEditorButtonsVisibilityPropertyName =        "PageEditorButtonsVisibility";
        public const string PreviewDocumentPropertyName =                    "PreviewDocument";
        public const string ZoomModePropertyName =                           "ZoomMode";
        public const string ZoomValuePropertyName =                          "ZoomValue";
        public const string OffsetValuePropertyName =                        "OffsetValue";
        public const string RotationModePropertyName =                       "RotationMode";
        public const string PreviewToolTipStatePropertyName =                "PreviewToolTipState";

        /// <summary>
        /// Registered as attached with Collapsed as the default and two-way binding by default; the
        /// value only has an effect through OnPageEditorButtonsVisibilityChanged, which resizes the
        /// footer column.
        /// </summary>
        public static readonly DependencyProperty PageEditorButtonsVisibilityProperty = DependencyProperty.RegisterAttached(
            PageEditorButtonsVisibilityPropertyName,
            typeof(Visibility),
            typeof(PreviewArea),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPageEditorButtonsVisibilityChanged
                /* PropertyChanged callback */
                       , null
                /* no coerce value callback */ ));

        private static readonly double ClipViewSize = 100; // To clip the view after removing the page editor buttons.

        /// <summary>
        /// One static RoutedCommand is shared by every PreviewArea; each instance's constructor
        /// adds its own CommandBinding for it to the main window's bindings.
        /// </summary>
        public static ICommand SavePreviewAreaImage = new RoutedCommand("SavePreviewAreaImage", typeof(PreviewArea));

        /// <summary>
        /// Raised with the current view's RenderStatus each time the view reports a change to its
        /// render status property.
        /// </summary>
        public event EventHandler<RenderStatusEventArgs> RenderStatusChanged;

        /// <summary>
        /// CLR wrapper over the attached property; setting it here runs the same footer layout
        /// change that a binding update would.
        /// </summary>
        public Visibility PageEditorButtonsVisibility
        {
            get { return (Visibility)GetValue(PageEditorButtonsVisibilityProperty); }
            set { SetValue(PageEditorButtonsVisibilityProperty, value); }
        }

        /// <summary>
        /// Returns the shared static command, so XAML can reach the save command through an
        /// instance of the control.
        /// </summary>
        public ICommand SaveToImage
        {
            get { return SavePreviewAreaImage; }
        }

        private static void OnPageEditorButtonsVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered as attached, but this callback casts the target to
            // PreviewArea, so the property must only be set on PreviewArea instances.
            PreviewArea pArea = (PreviewArea)d;
            if ((Visibility)e.NewValue == Visibility.Visible)
            {
                // Showing the page editor buttons reserves ClipViewSize units in the footer and
                // clips the copies text.
                pArea.viewColumn.Width = new GridLength(ClipViewSize);
                pArea.documentInfoView.CopiesTextClipping = true;
            }
            else
            {
                // Hiding the buttons gives the column zero width and lets the copies text show
                // without clipping.
                pArea.viewColumn.Width = new GridLength(0);
                pArea.documentInfoView.CopiesTextClipping = false;
            }
        }

        // Our display modes are added as Dependency Property so they can be easily data-bound at design time,
        // But internally we will have our contoller and views synced through events to the local 'property'
        // so we make two methods that will set both the view and the local one 
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.RegisterAttached(
            DisplayModelDisplayMode,
             typeof(EPreviewType),
            typeof(PreviewArea),
            new FrameworkPropertyMetadata(EPreviewType.OnePageOrSpreadView, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayModeChanged
                    /* PropertyChanged callback */
                       , OnCoerceDisplayModeChanged
                    /* CoerceValue callback */ ));

        /// <summary>
        /// Raised after displayModeModel has received the new mode, and carries the original WPF
        /// change arguments.
        /// </summary>
        public event DependencyPropertyChangedEventHandler DisplayModeChanged;

        /// <summary>
        /// Writing this property goes through OnDisplayModeChanged into displayModeModel, which is
        /// how OnePageView and SpreadView switch the layout.
        /// </summary>
        public EPreviewType DisplayMode
        {
            get { return (EPreviewType)GetValue(DisplayModeProperty); }
            set
            {
                SetValue(DisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Called only from OnDisplayModeChanged, so handlers get exactly the old and new values
        /// WPF supplied.
        /// </summary>
        private void InternalUpdateDisplayMode(DependencyPropertyChangedEventArgs e)
        {
            if (DisplayModeChanged != null)
            {
                DisplayModeChanged(this, e);
            }
        }

        /// <summary>
        /// Returns the value unchanged, so every EPreviewType value is accepted as it is.
        /// </summary>
        private static object OnCoerceDisplayModeChanged(DependencyObject d, object value)
        {
            EPreviewType val = (EPreviewType)value;

            PreviewArea pArea = (PreviewArea)d;

            return val;
        }

        /// <summary>
        /// WPF calls this only when the effective value changes, so assigning the mode that is
        /// already set does nothing. The model is updated before DisplayModeChanged is raised, so
        /// handlers see the new mode already applied.
        /// </summary>
        private static void OnDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            pArea.displayModeModel.DisplayMode = (EPreviewType)e.NewValue;

            pArea.InternalUpdateDisplayMode(e);
        }

        /// <summary>
        /// Zoom mode starts as FitPage and binds two-way by default; the fit commands and the
        /// view's DisplayStateChanged both write it.
        /// </summary>
        public static readonly DependencyProperty ZoomModeProperty = DependencyProperty.RegisterAttached(
            ZoomModePropertyName,
            typeof(EZoomType),
            typeof(PreviewArea),
            new FrameworkPropertyMetadata(EZoomType.FitPage, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnZoomModeChanged
                /* PropertyChanged callback */
                       , OnCoerceZoomModeChanged
                /* CoerceValue callback */ ));

        /// <summary>
        /// Raised after the new mode has been handed to the view, if a view exists.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ZoomModeChanged;

        /// <summary>
        /// Setting this forwards the mode to the current view through OnZoomModeChanged; before a
        /// view exists the value is only stored and is applied when UpdateViewModel builds the next
        /// view.
        /// </summary>
        public EZoomType ZoomMode
        {
            get { return (EZoomType)GetValue(ZoomModeProperty); }
            set
            {
                SetValue(ZoomModeProperty, value);
            }
        }

        private void PrivateUpdateZoomMode(DependencyPropertyChangedEventArgs e)
        {
            if (ZoomModeChanged != null)
            {
                ZoomModeChanged(this, e);
            }
        }

        /// <summary>
        /// Returns the value unchanged; no zoom mode is rejected or adjusted here.
        /// </summary>
        private static object OnCoerceZoomModeChanged(DependencyObject d, object value)
        {
            EZoomType val = (EZoomType)value;

            return val;
        }

        private static void OnZoomModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            // Without a view the mode is not lost: UpdateView and UpdatePreview later pass
            // this.ZoomMode into UpdateViewModel.
            if (pArea.vm != null)
            {
                ((IZoom)pArea.vm).ZoomMode = (EZoomType)e.NewValue;
            }

            pArea.PrivateUpdateZoomMode(e);
        }

        /// <summary>
        /// Registered read-only, so SetValue needs this key, as the private setter below uses. The
        /// default is built with Convert.ToUInt32 because WPF requires the metadata default to have
        /// exactly the property's type, and a boxed int 0 would be rejected.
        /// </summary>
        public static readonly DependencyPropertyKey ZoomValuePropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            ZoomValuePropertyName,
               typeof(uint),
               typeof(PreviewArea),
               new FrameworkPropertyMetadata(Convert.ToUInt32(0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnZoomValueChanged
                /* PropertyChanged callback */
                       , OnCoerceZoomValueChanged /* CoerceValue callback */ ));

        /// <summary>
        /// Raised whenever the stored zoom value changes, which happens when the view reports its
        /// settled zoom or when a state is restored.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ZoomValueChanged;

        // Get only - properties are set to VM not external consumers
        public uint ZoomValue
        {
            // Read-only properties are read through the key's DependencyProperty; reading works
            // for any caller, only writing needs the key.
            get { return (uint)GetValue(ZoomValuePropertyKey.DependencyProperty); }
            // Written from PreviewControl_DisplayStateChanged and from the initialization in
            // SetPreviewAreaState; callers change the zoom through ZoomIn, ZoomOut or
            // SetManualZoom instead.
            private set { SetValue(ZoomValuePropertyKey, value); }
        }

        private void PrivateUpdateZoomValue(DependencyPropertyChangedEventArgs e)
        {
            if (ZoomValueChanged != null)
            {
                ZoomValueChanged(this, e);
            }
        }

        private static object OnCoerceZoomValueChanged(DependencyObject d, object value)
        {
            uint val = (uint)value;

            return val;
        }

        /// <summary>
        /// Unlike ZoomMode, this callback does not forward to the view: the value flows from the
        /// view into the property, never back.
        /// </summary>
        private static void OnZoomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;
            
            pArea.PrivateUpdateZoomValue(e);
        }

        /// <summary>
        /// Rotation starts at Rotate0 and is read-only like ZoomValue; rotations are requested
        /// through the Rotate methods, which act on the view.
        /// </summary>
        public static readonly DependencyPropertyKey RotateModePropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            RotationModePropertyName,
             typeof(ERotationType),
            typeof(PreviewArea),
            new FrameworkPropertyMetadata(ERotationType.Rotate0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRotateModeChanged
                /* PropertyChanged callback */
                       , OnCoerceRotateModeChanged
                /* CoerceValue callback */ ));

        /// <summary>
        /// Raised when the view reports a new rotation or a restored state sets one.
        /// </summary>
        public event DependencyPropertyChangedEventHandler RotateModeChanged;

        // Get only - properties are set to VM not external consumers
        public ERotationType RotateMode
        {
            get { return (ERotationType)GetValue(RotateModePropertyKey.DependencyProperty); }
            private set { SetValue(RotateModePropertyKey, value); }
        }

        private void PrivateUpdateRotateMode(DependencyPropertyChangedEventArgs e)
        {
            if (RotateModeChanged != null)
            {
                RotateModeChanged(this, e);
            }
        }

        private static object OnCoerceRotateModeChanged(DependencyObject d, object value)
        {
            ERotationType val = (ERotationType)value;

            return val;
        }

        /// <summary>
        /// Only raises the event; the rotation itself is drawn through the LayoutTransform set in
        /// PreviewControl_DisplayStateChanged.
        /// </summary>
        private static void OnRotateModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            pArea.PrivateUpdateRotateMode(e);
        }

        /// <summary>
        /// The pan offset defaults to (0,0) and, unlike the other view-derived properties, is
        /// publicly writable; a write is forwarded to the view.
        /// </summary>
        public static readonly DependencyProperty OffsetValueProperty = DependencyProperty.RegisterAttached(
            OffsetValuePropertyName,
             typeof(Point),
            typeof(PreviewArea),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnOffsetValueChanged
                /* PropertyChanged callback */
                       , OnCoerceOffsetValueChanged
                /* CoerceValue callback */ ));

        /// <summary>
        /// Raised after a new offset has been handed to the view, whether it came from a caller or
        /// was copied back from the view.
        /// </summary>
        public event DependencyPropertyChangedEventHandler OffsetValueChanged;

        public Point OffsetValue
        {
            get { return (Point)GetValue(OffsetValueProperty); }
            set
            {
                SetValue(OffsetValueProperty, value);
            }
        }

        private void PrivateUpdateOffsetValue(DependencyPropertyChangedEventArgs e)
        {
            if (OffsetValueChanged != null)
            {
                OffsetValueChanged(this, e);
            }
        }

        /// <summary>
        /// Returns the point unchanged; no clamping happens here, so any limits on the offset are
        /// left to the view.
        /// </summary>
        private static object OnCoerceOffsetValueChanged(DependencyObject d, object value)
        {
            Point val = (Point)value;

            return val;
        }

        private static void OnOffsetValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            // The view may adjust the offset it is given; the adjusted value comes back through
            // PreviewControl_DisplayStateChanged.
            if (pArea.vm != null)
            {
                ((IOffset)pArea.vm).OffsetValue = (Point)e.NewValue;
            }

            pArea.PrivateUpdateOffsetValue(e);
        }

        /// <summary>
        /// Location index defaults to 0, built with Convert.ToInt32 so the boxed default matches
        /// the int property type exactly.
        /// </summary>
        public static readonly DependencyPropertyKey LocationIndexPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            NavigationLocationIndex,
               typeof(int),
               typeof(PreviewArea),
               new FrameworkPropertyMetadata(Convert.ToInt32(0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLocationIndexChanged
                /* PropertyChanged callback */
                       , OnCoerceLocationIndexChanged /* CoerceValue callback */ ));

        /// <summary>
        /// Raised before the document info panel is refreshed for the new location.
        /// </summary>
        public event DependencyPropertyChangedEventHandler LocationIndexChanged;

        // Get only - properties are set to VM not external consumers
        public int LocationIndex
        {
            get { return (int)GetValue(LocationIndexPropertyKey.DependencyProperty); }
            // Written from ModelPropertyChanged when the navigation model moves, and from the
            // initialization with the stored location.
            private set { SetValue(LocationIndexPropertyKey, value); }
        }

        private void PrivateUpdateLocationIndex(DependencyPropertyChangedEventArgs e)
        {
            if (LocationIndexChanged != null)
            {
                LocationIndexChanged(this, e);
            }

            // quick n dirty, reset the document info without MVVM because this is the only place to do it so far.
            var sheetNavigationModel = this.navigation as SheetNavigationModel;
            // navigation is cast with 'as', so for a model that is not a SheetNavigationModel the
            // cast gives null and reading SheetIndex throws; that exception and an out-of-range
            // index both reach the catch below. Copies are always read from the document-level
            // settings, while the media size comes from one sheet.
            try
            {
                // If reading the current sheet's media size throws, the first sheet's values are
                // used instead.
                this.documentInfoView.DataContext = new DocumentInfoViewModel(((MediaSizeSetting)this.PreviewDocument.SheetCollection[sheetNavigationModel.SheetIndex].Settings.GetSetting(SettingNameEnum.MediaSizeSetting)).MediaSizeName, ((CopySetting)this.PreviewDocument.Settings.GetSetting(SettingNameEnum.CopySetting)).Copies.ToString());
            }
            catch
            {
                //when error, take it from the first sheet.
                this.documentInfoView.DataContext = new DocumentInfoViewModel(((MediaSizeSetting)this.PreviewDocument.SheetCollection[0].Settings.GetSetting(SettingNameEnum.MediaSizeSetting)).MediaSizeName, ((CopySetting)this.PreviewDocument.Settings.GetSetting(SettingNameEnum.CopySetting)).Copies.ToString());
            }
        }

        /// <summary>
        /// Returns the index unchanged; range checks belong to the navigation model.
        /// </summary>
        private static object OnCoerceLocationIndexChanged(DependencyObject d, object value)
        {
            int val = (int)value;            

            return val;
        }

        /// <summary>
        /// WPF skips this when the index is unchanged, so moving to the same location leaves the
        /// document info panel as it is.
        /// </summary>
        private static void OnLocationIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            pArea.PrivateUpdateLocationIndex(e);
        }

        /// <summary>
        /// The document is stored read-only with a null default; the initialization sets it and
        /// ClearInternals sets it back to null.
        /// </summary>
        public static readonly DependencyPropertyKey PreviewDocumentPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            PreviewDocumentPropertyName,
               typeof(IPreviewDocument),
               typeof(PreviewArea),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPreviewDocumentChanged
                /* PropertyChanged callback */
                       , OnCoercePreviewDocumentChanged
                /* CoerceValue callback */ ));

        /// <summary>
        /// Raised both when a document is set and when Clear resets it to null, so handlers must
        /// accept a null NewValue.
        /// </summary>
        public event DependencyPropertyChangedEventHandler PreviewDocumentChanged;

        // Get only - properties are set to VM not external consumers
        public IPreviewDocument PreviewDocument
        {
            get { return (IPreviewDocument)GetValue(PreviewDocumentPropertyKey.DependencyProperty); }
            private set { SetValue(PreviewDocumentPropertyKey, value); }
        }

        private void PrivateUpdatePreviewDocument(DependencyPropertyChangedEventArgs e)
        {
            if (PreviewDocumentChanged != null)
            {
                PreviewDocumentChanged(this, e);
            }
        }

        private static object OnCoercePreviewDocumentChanged(DependencyObject d, object value)
        {
            IPreviewDocument val = (IPreviewDocument)value;

            return val;
        }

        /// <summary>
        /// The change callback does no work of its own; the document is wired into the navigation
        /// and view by the code that sets it.
        /// </summary>
        private static void OnPreviewDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            pArea.PrivateUpdatePreviewDocument(e);
        }

        /// <summary>
        /// WPF shares a reference-type metadata default, so this one ToolTipStateModel is the value
        /// of every PreviewArea that has not yet received a state; SetPreviewAreaState replaces it
        /// with the state's own object.
        /// </summary>
        public static readonly DependencyPropertyKey PreviewToolTipStatePropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            PreviewToolTipStatePropertyName,
               typeof(IToolTipStateModel),
               typeof(PreviewArea),
               new FrameworkPropertyMetadata(new ToolTipStateModel(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPreviewToolTipStateChanged
                /* PropertyChanged callback */
                       , OnCoercePreviewToolTipStateChanged
                /* CoerceValue callback */ ));

        /// <summary>
        /// Raised when a restored state brings a different tooltip state object; changes to flags
        /// inside the object do not raise it.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ToolTipStateChanged;

        // Get only - properties are set to VM not external consumers
        public IToolTipStateModel PreviewToolTipState
        {
            get { return (IToolTipStateModel)GetValue(PreviewToolTipStatePropertyKey.DependencyProperty); }
            private set { SetValue(PreviewToolTipStatePropertyKey, value); }
        }

        private void PrivateUpdatePreviewToolTipState(DependencyPropertyChangedEventArgs e)
        {
            if (ToolTipStateChanged != null)
            {
                ToolTipStateChanged(this, e);
            }
        }

        private static object OnCoercePreviewToolTipStateChanged(DependencyObject d, object value)
        {
            IToolTipStateModel val = (IToolTipStateModel)value;

            return val;
        }

        private static void OnPreviewToolTipStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PreviewArea pArea = (PreviewArea)d;

            pArea.PrivateUpdatePreviewToolTipState(e);
        }

        public PreviewArea()
        {
            InitializeComponent();

            // The dispatcher of the constructing thread is stored, and every later BeginInvoke
            // queues work onto it, whichever thread raised the triggering event.
            dispatcher = Dispatcher.CurrentDispatcher;
            // One handler instance is kept so every subscription and removal on the models uses
            // the same delegate.
            modelPropertyChangedDelegate = new PropertyChangedEventHandler(ModelPropertyChanged);

            this.displayOptions.DataContext = null;
            this.navigationView.DataContext = null;
            // A default DisplayModeModel exists before any document is set, so DisplayMode can be
            // written before the first SetPreviewAreaState.
            displayModeModel = new DisplayModeModel();
            displayModeModel.PropertyChanged += modelPropertyChangedDelegate;

            // The save command is bound on the application's main window, so it needs
            // Application.Current.MainWindow to exist when this control is constructed.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PreviewArea.SavePreviewAreaImage, new ExecutedRoutedEventHandler(OnSavePreviewAreaImage), new CanExecuteRoutedEventHandler(OnCanSavePreviewAreaImage)));
                        
            #region locailzation handling
            // One Page View
            this.ContextMenuMenuItemOnePageView.Header = LocalizationData.Query(Constant.OnePageView);

            // Fit to page
            this.ContextMenuMenuItemFitToPage.Header = LocalizationData.Query(Constant.FitToPage);

            // Fit to width
            this.ContextMenuMenuItemFitToWidth.Header = LocalizationData.Query(Constant.FitToWidth);

            // Zoom in
            this.ContextMenuMenuItemZoomIn.Header = LocalizationData.Query(Constant.ZoomIn);

            // Zoom Out
            this.ContextMenuMenuItemZoomOut.Header = LocalizationData.Query(Constant.ZoomOut);

            // Actual size
            this.ContextMenuMenuItemActualSize.Header = LocalizationData.Query(Constant.ActualSize);

            // Spread view
            this.ContextMenuMenuItemSpreadView.Header = LocalizationData.Query(Constant.SpreadView);

            // Fit to height
            this.ContextMenuMenuItemFitToHeight.Header = LocalizationData.Query(Constant.FitToHeight);

            // Pan Up
            this.ContextMenuMenuItemPanUp.Header = LocalizationData.Query(Constant.PanUp);

            // Pan Down
            this.ContextMenuMenuItemPanDown.Header = LocalizationData.Query(Constant.PanDown);

            // Pan Left
            this.ContextMenuMenuItemPanLeft.Header = LocalizationData.Query(Constant.PanLeft);

            // Pan Right
            this.ContextMenuMenuItemPanRight.Header = LocalizationData.Query(Constant.PanRight);

            // Rotate 90 Degree
            this.ContextMenuMenuItemRotate90Degrees.Header = LocalizationData.Query(Constant.Rotate90Degrees);

            // Rotate 270 Degree
            this.ContextMenuMenuItemRotate270Degrees.Header = LocalizationData.Query(Constant.Rotate270Degrees);

            // Rotate 180
            this.ContextMenuMenuItemRotate180.Header = LocalizationData.Query(Constant.Rotate180);

            // Reset rotation
            this.ContextMenuMenuItemResetRotation.Header = LocalizationData.Query(Constant.ResetRotation);

            // Save Image
            this.saveImageMenuItem.Header = LocalizationData.Query(Constant.SaveImage);
            #endregion
            // The display options and navigation panels stay disabled until a preview has been
            // initialized and EnableCommands runs.
            DisableCommands();
        }

        void OnSavePreviewAreaImage(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // content.Content holds the current view; the command's CanExecute allows saving
                // only while it is an IPreviewDocumentView, and any exception below ends in the
                // message box.
                FrameworkElement element = content.Content as FrameworkElement;


                // The image uses the element's current pixel size at 96 DPI.
                RenderTargetBitmap bitmap = new RenderTargetBitmap(Convert.ToInt32(element.ActualWidth), Convert.ToInt32(element.ActualHeight), 96, 96, PixelFormats.Pbgra32);
                // Convert.ToInt32 rounds to the nearest integer with ties to even, so an
                // ActualWidth of 640.5 gives a 640 pixel wide bitmap.
                bitmap.Render(element);
                
                BitmapEncoder encoder = new PngBitmapEncoder();
                // The PNG encoder gets exactly one frame, the rendered bitmap.
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                
                // A Windows Forms dialog is used from WPF here; it is shown modally without an
                // owner window.
                System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
                
                sf.Filter = "Png|*.png";
                sf.DefaultExt = ".png";
                
                // If the user cancels, the encoded image is discarded and nothing is written.
                if (sf.ShowDialog() ==  System.Windows.Forms.DialogResult.OK )
                {
                    // OpenFile opens the chosen path for writing, creating the file or replacing
                    // an existing one.
                    Stream stream = sf.OpenFile();
                    encoder.Save(stream);
                    stream.Close();                                        
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(Constant.ErrorWhileCreatingPreviewAreaImage , ex.Message),
                    LocalizationData.Query( Constant.ErrorText));
            }
        }

        /// <summary>
        /// True only between building a view and clearing it, since only then does content hold an
        /// IPreviewDocumentView.
        /// </summary>
        void OnCanSavePreviewAreaImage(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = content.Content is IPreviewDocumentView ? true : false;
        }

        /// <summary>
        /// Receives notifications from both displayModeModel and the navigation model and tells
        /// them apart only by property name; everything is ignored while no document is set.
        /// </summary>
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (this.PreviewDocument != null)
            {
                if (args.PropertyName == DisplayModelDisplayMode)
                {
                    // Mirrors the model's mode into the dependency property; WPF raises
                    // OnDisplayModeChanged only if the value differs, and that callback writes the
                    // same mode back into the model.
                    DisplayMode = displayModeModel.DisplayMode;
                    // The navigation model is rebuilt for the new mode first, because UpdateView
                    // reads navigation.Current to choose the pages for the new view.
                    UpdateLocationIndex(this.LocationIndex);
                    UpdateView();
                    UpdateNewViewState();
                }
                else if (args.PropertyName == NavigationCurrent)
                {
                    // The displayed pages changed, so a new view is built from the current zoom,
                    // rotation, offset and view area size.
                    UpdateView();
                    UpdateNewViewState();
                }
                else if (args.PropertyName == NavigationLocationIndex)
                {
                    // A navigation move made by the user cancels any pending jump to a logical
                    // page.
                    LogicalSideNumberToShowWhenAvailable = -1;

                    // Copying the index into the dependency property runs
                    // PrivateUpdateLocationIndex, which refreshes the media size and copies panel.
                    this.LocationIndex = this.navigation.LocationIndex;
                }
            }
        }

        /// <summary>
        /// Step used by the pan methods and the plain mouse wheel: PanUp and a forward wheel notch
        /// pass +20 on Y, PanDown and a backward notch pass -20, and PanLeft and PanRight pass +20
        /// and -20 on X.
        /// </summary>
        private const double CanvasScrollValue = 20;

        /// <summary>
        /// The Can queries return false while no view exists and otherwise ask the view through the
        /// matching interface.
        /// </summary>
        public bool CanZoomIn()
        {
            return (vm != null && ((IZoom)vm).CanZoomIn());
        }

        public bool CanZoomOut()
        {
            return (vm != null && ((IZoom)vm).CanZoomOut());
        }

        public bool CanPanLeft()
        {
            return (vm != null && ((IOffset)vm).CanPanLeft());
        }

        public bool CanPanRight()
        {
            return (vm != null && ((IOffset)vm).CanPanRight());
        }

        public bool CanPanUp()
        {
            return (vm != null && ((IOffset)vm).CanPanUp());
        }

        public bool CanPanDown()
        {
            return (vm != null && ((IOffset)vm).CanPanDown());
        }

        /// <summary>
        /// Rotating by 90, 180 or 270 degrees is offered whenever a view exists; only resetting
        /// asks the view whether it applies.
        /// </summary>
        public bool CanRotate180()
        {
            if (vm != null)
                return true;
            else
                return false;
        }

        public bool CanRotate90ClockWise()
        {
            if (vm != null)
                return true;
            else
                return false;
        }

        public bool CanRotate270ClockWise()
        {
            if (vm != null)
                return true;
            else
                return false;
        }

        public bool CanResetRotation()
        {
            return (vm != null && ((IRotation)vm).CanResetRotation());
        }

        /// <summary>
        /// One page view is offered only when another mode is active, so the menu item for the
        /// current mode is disabled.
        /// </summary>
        public bool CanOnePageView()
        {
            if (vm != null && DisplayMode != EPreviewType.OnePageOrSpreadView)
                return true;
            else
                return false;
        }

        public bool CanSpreadView()
        {
            if (vm != null && DisplayMode != EPreviewType.BookletView)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Goes through the DisplayMode setter, so the switch reaches displayModeModel and then the
        /// rebuild in ModelPropertyChanged.
        /// </summary>
        public void OnePageView()
        {
            DisplayMode = EPreviewType.OnePageOrSpreadView;
        }

        public void SpreadView()
        {
            DisplayMode = EPreviewType.BookletView;
        }

        /// <summary>
        /// Going to the first sheet is offered exactly when a previous sheet exists, and going to
        /// the last sheet exactly when a next one exists.
        /// </summary>
        public bool CanGoToFirstSheet()
        {
            return vm != null && navigation != null && navigation.CanGoToPrev();
        }

        public bool CanGoToLastSheet()
        {
            return vm != null && navigation != null && navigation.CanGoToNext();
        }

        public bool CanGoToNextSheet()
        {
            return vm != null && navigation != null && navigation.CanGoToNext();
        }

        public bool CanGoToPrevSheet()
        {
            return vm != null && navigation != null && navigation.CanGoToPrev();
        }

        /// <summary>
        /// The fit commands only set ZoomMode; OnZoomModeChanged hands the mode to the view, and
        /// nothing happens when the mode is already set.
        /// </summary>
        public void FitToPage()
        {
            ZoomMode = EZoomType.FitPage;
        }

        public void FitToWidth()
        {
            ZoomMode = EZoomType.FitWidth;
        }

        public void FitToHeight()
        {
            ZoomMode = EZoomType.FitHeight;
        }

        /// <summary>
        /// Each fit query is false in its own mode and whenever no view exists.
        /// </summary>
        public bool CanFitToPage()
        {
            if (vm != null && ZoomMode != EZoomType.FitPage)
                return true;
            else
                return false;
        }

        public bool CanFitToWidth()
        {
            if (vm != null && ZoomMode != EZoomType.FitWidth)
                return true;
            else
                return false;
        }

        public bool CanFitToHeight()
        {
            if (vm != null && ZoomMode != EZoomType.FitHeight)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Compares with ZoomValue, the value the view last settled on: with ZoomValue 100, asking
        /// for 100 gives false and asking for 150 gives true.
        /// </summary>
        public bool CanSetManualZoom(uint zoomValue)
        {
            if (vm != null && this.ZoomValue != zoomValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The view chooses the zoom step; the resulting zoom comes back into ZoomValue and
        /// ZoomMode through PreviewControl_DisplayStateChanged.
        /// </summary>
        public void ZoomIn()
        {
            if (vm != null)
            {
                ((IZoom)vm).ZoomIn();
            }
        }

        public void ZoomOut()
        {
            if (vm != null)
            {
                ((IZoom)vm).ZoomOut();
            }
        }

        /// <summary>
        /// ZoomTo on the view is expected to switch it to manual zoom; whatever it settles on is
        /// copied back in PreviewControl_DisplayStateChanged.
        /// </summary>
        public void SetManualZoom(uint zoomValue)
        {
            if (vm != null)
            {
                ((IZoom)vm).ZoomTo(zoomValue);
            }
        }

        /// <summary>
        /// Each pan moves by CanvasScrollValue on one axis; the view applies the change and reports
        /// the resulting offset back.
        /// </summary>
        public void PanUp()
        {
            if (vm != null)
            {
                ((IOffset)vm).Pan(new Point(0, CanvasScrollValue));
            }
        }

        public void PanDown()
        {
            if (vm != null)
            {
                ((IOffset)vm).Pan(new Point(0, CanvasScrollValue * -1));
            }
        }

        public void PanLeft()
        {
            if (vm != null)
            {
                ((IOffset)vm).Pan(new Point(CanvasScrollValue, 0));
            }
        }

        public void PanRight()
        {
            if (vm != null)
            {
                ((IOffset)vm).Pan(new Point(CanvasScrollValue * -1, 0));
            }
        }

        /// <summary>
        /// Turning 90 degrees clockwise maps to the view's RotateRight, and turning 270 degrees
        /// clockwise to RotateLeft.
        /// </summary>
        public void Rotate90ClockWise()
        {
            if (vm != null)
            {
                ((IRotation)vm).RotateRight();
            }
        }

        public void Rotate270ClockWise()
        {
            if (vm != null)
            {
                ((IRotation)vm).RotateLeft();
            }
        }

        public void ResetRotation()
        {
            if (vm != null)
            {
                ((IRotation)vm).ResetRotation();
            }
        }

        public void Rotate180()
        {
            if (vm != null)
            {
                ((IRotation)vm).Rotate180();
            }
        }

        /// <summary>
        /// Navigation methods only move the model; the view follows from the model's Current and
        /// LocationIndex notifications handled in ModelPropertyChanged.
        /// </summary>
        public void GoToFirstSheet()
        {
            if (navigation != null)
            {
                navigation.GoToFirst();
            }
        }

        public void GoToLastSheet()
        {
            if (navigation != null)
            {
                navigation.GoToLast();
            }
        }

        /// <summary>
        /// pageNum is passed through as given, without the one-based conversion used for
        /// LogicalSideNumberToShowWhenAvailable, and whether the jump succeeded is not reported.
        /// </summary>
        public void GoToLogicalPage(int pageNum)
        {
            if (navigation != null)
            {
                navigation.GoToLogicalPage(pageNum);
            }
        }

        public void GoToNextSheet()
        {
            if (navigation != null)
            {
                navigation.GoToNext();
            }
        }

        public void GoToPrevSheet()
        {
            if (navigation != null)
            {
                navigation.GoToPrev();
            }
        }

        public void GoTo(int locationIndex)
        {
            if (navigation != null)
            {
                navigation.GoTo(locationIndex);
            }
        }

        /// <summary>
        /// -1 means no pending jump to a logical page.
        /// </summary>
        private int logicalPageNumberToStopOn = -1;

        /// <summary>
        /// One-based logical page to jump to once it has been received; it is cleared when the jump
        /// succeeds or when the user navigates.
        /// </summary>
        public int LogicalSideNumberToShowWhenAvailable
        {
            get { return logicalPageNumberToStopOn; }
            set { logicalPageNumberToStopOn = value; }
        }

        /// <summary>
        /// Returns 0 while no navigation model exists, for example after Clear.
        /// </summary>
        public int LogicalPageNumber
        {
            get
            {
                if (navigation != null)
                {
                    return navigation.LogicalPageNumber;
                }

                return 0;
            }
        }

        /// <summary>
        /// Captures the current values so the same view can be restored later with
        /// SetPreviewAreaState, including any pending logical page jump.
        /// </summary>
        public IPreviewAreaState GetPreviewAreaState()
        {
            return new PreviewAreaState(PreviewDocument,
                                        this.ZoomMode,
                                        this.ZoomValue,
                                        this.RotateMode,
                                        this.OffsetValue,
                                        this.DisplayMode,
                                        this.LocationIndex,
                                        this.LogicalSideNumberToShowWhenAvailable,
                                        this.PreviewToolTipState
                                        );
        }

        public void SetPreviewDocument(IPreviewDocument previewDocument)
        {
            // Fields not given to the two-argument PreviewAreaState constructor take whatever
            // defaults it sets.
            SetPreviewAreaState(new PreviewAreaState(previewDocument, new ToolTipStateModel()));
        }

        /// <summary>
        /// This call is assumed to be blocking and into the client (caller should have shown a progress display)  until the method returns, the PreviewArea and it's data will be unaccessible 
        /// </summary>
        /// <param name="previewAreaState"></param>
      public void SetPreviewAreaState(IPreviewAreaState previewAreaState)
      {
          // A null state is rejected with an exception, but a state whose document is null returns
          // silently and leaves the current view untouched.
          if (previewAreaState == null)
          {
            throw new Exception("The preview area state cannot be null if not clearing the viewer.");
          }

          if (previewAreaState.PreviewDocument == null)
          {
            // _previewAreaState is not replaced either, so deferred callbacks of the previous
            // state keep running.
            return;
          }

          // Every deferred callback below compares its captured state with this field and does
          // nothing once a newer state has been set, so a late event from an older document cannot
          // rebuild the view over a newer one.
          _previewAreaState = previewAreaState;
          
          // Builds the whole view in one dispatcher pass. It runs once per state: immediately for
          // a finished document, or on the first sheet or completion event for one still arriving.
          InitPreviewDelegate initPreviewDelegate = new InitPreviewDelegate(delegate()
          {
            this.displayOptions.DataContext = null;
            this.navigationView.DataContext = null;

            DisableCommands();

            // Hide scroll bars so they won't be shown before preview is ready
            cntViewSlider.Visibility = Visibility.Collapsed;
            cntViewSliderV.Visibility = Visibility.Collapsed;

            // The old navigation model is unhooked and disposed before a new one is built, so
            // events from a replaced model never reach ModelPropertyChanged.
            if (navigation != null)
            {
              ((INotifyPropertyChanged)navigation).PropertyChanged -= this.modelPropertyChangedDelegate;
              ((IDisposable)navigation).Dispose();
            }

            if (displayModeModel != null)
            {
              ((INotifyPropertyChanged)displayModeModel).PropertyChanged -= this.modelPropertyChangedDelegate;
            }

            // Setting the document raises PreviewDocumentChanged before any view exists for it.
            this.PreviewDocument = previewAreaState.PreviewDocument;

            // The mode is derived from the document's booklet and center staple fold settings.
            this.displayModeModel = new DisplayModeModel(DeriveDisplayModeFromDocument(this.PreviewDocument));

            ((INotifyPropertyChanged)displayModeModel).PropertyChanged += this.modelPropertyChangedDelegate;

            // The navigation model depends on the display mode, so it is built only after
            // displayModeModel has been recreated from the document settings.
            this.navigation = GetNavigationModel(displayModeModel.DisplayMode, this.PreviewDocument);
               
            // The stored location is applied before this control subscribes, so the move does not
            // re-enter ModelPropertyChanged.
            this.navigation.GoTo(previewAreaState.LocationIndex);

            ((INotifyPropertyChanged)navigation).PropertyChanged += this.modelPropertyChangedDelegate;
                                    
            // From here on, DisplayOptionsViewModel_PropertyChanged writes the visited zoom flags
            // into the state's own tooltip object.
            this.PreviewToolTipState = previewAreaState.ToolTipState;

            // Layout is forced here so that ViewAreaSize reads the real container size rather than
            // zero before the view model is created.
            UpdateLayout();

            // navigation.Current is passed as the pages, and GetViewForDisplayType picks a single
            // page, spread or booklet view from them.
            UpdatePreviewControl(previewAreaState.PreviewDocument,
                                 previewAreaState.ZoomMode, previewAreaState.ZoomValue,
                                 previewAreaState.Offset,
                                 previewAreaState.RotateMode,
                                 this.displayModeModel.DisplayMode,
                                 ViewAreaSize,
                                 this.navigation.Current);

            // Places the new view into content, which also enables the save command.
            UpdateNewViewState();

            // The dependency properties are written after the view model exists, because their
            // change callbacks forward to vm and skip it while it is null.
            this.ZoomMode = previewAreaState.ZoomMode;
            this.ZoomValue = previewAreaState.ZoomValue;
            // Mirrors the derived mode; OnDisplayModeChanged passes it back into the new model
            // only if it differs from the previous value.
            this.DisplayMode = displayModeModel.DisplayMode;
            this.OffsetValue = previewAreaState.Offset;
            this.RotateMode = previewAreaState.RotateMode;
                       
            // The previous NavigationViewModel is disposed before the new one is bound to the
            // navigation panel.
            if (navigationViewModel != null)
            {
              navigationViewModel.Dispose();
            }

            navigationViewModel = new NavigationViewModel(navigation, this.PreviewDocument);

            this.navigationView.DataContext = navigationViewModel;
            // This always reads the first sheet's media size; later location changes replace it
            // with the current sheet's value in PrivateUpdateLocationIndex.
            this.documentInfoView.DataContext = new DocumentInfoViewModel(((MediaSizeSetting)this.PreviewDocument.SheetCollection[0].Settings.GetSetting(SettingNameEnum.MediaSizeSetting)).MediaSizeName, ((CopySetting)this.PreviewDocument.Settings.GetSetting(SettingNameEnum.CopySetting)).Copies.ToString());
            
            // If the stored index equals the current value, for example 0 on a fresh control, WPF
            // raises no change and the first sheet's info set above stays.
            this.LocationIndex = previewAreaState.LocationIndex;

            // The captured state is compared with the field again because another
            // SetPreviewAreaState call may have run before this queued delegate.
            if (previewAreaState == _previewAreaState)
            {
              LogicalSideNumberToShowWhenAvailable = previewAreaState.LogicalSideNumberToShowWhenAvailable;

              int num = LogicalSideNumberToShowWhenAvailable;

              if ( num != -1 )
              {
                  // LogicalSideNumberToShowWhenAvailable is one-based while GoToLogicalPage takes
                  // a zero-based index: a stored 5 asks for index 4. The request is cleared only
                  // once the jump succeeds, so a page not yet received stays pending.
                  if ( navigation != null &&
                       navigation.LogicalPageNumber != num &&
                       navigation.GoToLogicalPage( num - 1 ) )
                  {
                      LogicalSideNumberToShowWhenAvailable = -1;
                  }                  
              }                
            }

            // The panels are enabled last, so they stay disabled until the view and view models
            // exist.
            EnableCommands();
          });

          // Clear is queued ahead of initPreviewDelegate on the same dispatcher at the same
          // priority, so the old view is torn down before the new one is built.
          Clear();

          // A document that is empty or still arriving is shown from events; only a completed
          // document with sheets is initialized straight away.
          if (previewAreaState.PreviewDocument.SheetCollection.Count == 0 || !previewAreaState.PreviewDocument.IsDocumentCompleted)
          {
              // Shared by both handlers below, so whichever event comes first performs the single
              // initialization and later events only refresh.
              bool isInitialized = false;

              // Declared before it is assigned so the completion handler can later remove this
              // exact instance.
              NotifyCollectionChangedEventHandler collectionChangedDelegate = null;
              collectionChangedDelegate = new NotifyCollectionChangedEventHandler(delegate(object sender, NotifyCollectionChangedEventArgs e)
              {
                  // Only additions count; the first one starts initialization and returns, and
                  // later ones just refresh the current pages.
                  if (e.NewItems.Count > 0)
                  {
                      // A handler left over from an older state does nothing here except reset its
                      // flag.
                      if (previewAreaState == _previewAreaState)                      
                      {                          
                          if (isInitialized == false)
                          {
                              isInitialized = true;
                              // BeginInvoke runs the initialization on the control's dispatcher
                              // thread, whichever thread raised the collection event.
                              dispatcher.BeginInvoke(DispatcherPriority.Normal, initPreviewDelegate);
                              return;
                          }

                          // Sheets added after initialization only queue a refresh; they never
                          // rebuild navigation.
                          DispatcherOperationCallback updateCallback = (obj) =>
                          {
                              if (previewAreaState == _previewAreaState)
                              {
                                  // A pending jump to a logical page takes priority; otherwise the
                                  // view is refreshed only when navigation reports that the
                                  // displayed pages changed.
                                  int num = LogicalSideNumberToShowWhenAvailable;
                                  if (num != -1 )
                                  {
                                      if (navigation != null && navigation.LogicalPageNumber != num && navigation.GoToLogicalPage(num - 1))
                                      {
                                          LogicalSideNumberToShowWhenAvailable = -1;
                                          return null;
                                      } 
                                  }
                                  else
                                  {
                                      // currentViewState stays null until the view first raises
                                      // DisplayStateChanged, and no refresh happens before that.
                                      if (navigation != null && currentViewState != null)
                                      {
                                          // UpdatePreview keeps the existing view and only
                                          // replaces its DisplayedPages, unlike UpdateView, which
                                          // builds a new view.
                                          if (navigation.DoesCurrentNeedUpdating(currentViewState))
                                              UpdatePreview(navigation.Current);
                                      }
                                  }
                              }
                              return null;
                          };

                          dispatcher.BeginInvoke(DispatcherPriority.Normal, updateCallback, null);
                      }
                      else
                      {
                          // A stale event resets the flag.
                          isInitialized = false;
                      }
                  }
              });

              // The handler is attached only for documents that are empty or incomplete; completed
              // documents are initialized without it.
              previewAreaState.PreviewDocument.SheetCollection.CollectionChanged += collectionChangedDelegate;

              EventHandler previewDocumentCompletedDelegate = null;
              previewDocumentCompletedDelegate = new EventHandler(delegate(object sender, EventArgs args)
              {
                  // Completion with zero sheets, or for a replaced state, skips initialization.
                  if (previewAreaState == _previewAreaState && previewAreaState.PreviewDocument.SheetCollection.Count > 0)
                  {
                      if (isInitialized == false)
                      {
                          isInitialized = true;
                          dispatcher.BeginInvoke(DispatcherPriority.Normal, initPreviewDelegate);
                      }
                      else
                      {
                          // Same refresh as in the collection handler: a pending logical page jump
                          // first, otherwise a page update when navigation reports one is needed.
                          DispatcherOperationCallback updateCallback = (obj) =>
                          {
                              if (previewAreaState == _previewAreaState)
                              {
                                  int num  = LogicalSideNumberToShowWhenAvailable;
                                  
                                  if ( num != -1 )
                                  {                                  
                                      if ( navigation!= null && 
                                           navigation.LogicalPageNumber != num && 
                                           navigation.GoToLogicalPage(num-1 ) )
                                      {
                                          LogicalSideNumberToShowWhenAvailable = -1;
                                          return null;
                                      }                                  
                                  }
                                  else
                                  {
                                      if (navigation != null && currentViewState != null)
                                      {
                                          if (navigation.DoesCurrentNeedUpdating(currentViewState))
                                              UpdatePreview(navigation.Current);
                                      }
                                  }
                              }
                              return null;
                          };

                          dispatcher.BeginInvoke(DispatcherPriority.Normal, updateCallback, null);
                      }
                  }
                  else
                  {
                      isInitialized = false;
                  }

                  // Both handlers are removed when the document completes, so no sheet events are
                  // handled after completion. The removal happens even when the state has been
                  // replaced.
                  previewAreaState.PreviewDocument.SheetCollection.CollectionChanged -= collectionChangedDelegate;
                  previewAreaState.PreviewDocument.DocumentCompleted -= previewDocumentCompletedDelegate;
              });

              // Completion also covers a document that finishes after sheets have arrived, and
              // removes both handlers once it fires.
              previewAreaState.PreviewDocument.DocumentCompleted += previewDocumentCompletedDelegate;
          }
          else
          {
              // Even a completed document is initialized through the dispatcher, so it runs after
              // the Clear queued above.
              dispatcher.BeginInvoke(DispatcherPriority.Normal, initPreviewDelegate);
          }
      }

        /// <summary>
        /// Resets the view now, and once more on the next container resize whose height change is
        /// at least expectedHeightChange. The one-shot handler removes itself whether or not that
        /// threshold was met.
        /// </summary>
        public void UpdateLayout(double expectedHeightChange)
        {
            // Update layout if have any page content
            if (vm != null && ((IResetable)vm).CanReset)
            {
                // Declared before assignment so the handler can remove itself; this overload is
                // separate from UIElement.UpdateLayout(), which the initialization calls with no
                // argument to force layout.
                SizeChangedEventHandler handler = null;
                handler = new SizeChangedEventHandler(delegate(object s, SizeChangedEventArgs e)
                {
                    // early out if PreviewArea is no longer showing anything
                    if (vm != null)
                    {
                        Size currentSize = e.NewSize;

                        // With expectedHeightChange 30, a resize from 600 to 560 differs by 40 and
                        // resets the view, while 600 to 590 does not; the handler is removed in
                        // both cases.
                        if (Math.Abs(currentSize.Height - e.PreviousSize.Height) >= expectedHeightChange)
                        {
                            // The view area size is read again from the container so the reset
                            // uses the new dimensions.
                            vm.ViewAreaSize = ViewAreaSize;
                            ((IResetable)vm).Reset();
                        }
                    }
                   
                    contentContainer.SizeChanged -= handler;
                });

                contentContainer.SizeChanged += handler;

                ((IResetable)vm).Reset();
            }
        }

        /// <summary>
        /// Runs on the dispatcher, so a Clear followed by queued initialization stays in order.
        /// </summary>
        public void Clear()
        {
            // Because it is queued, the old document stays visible until the dispatcher runs
            // ClearInternals.
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new InitPreviewDelegate(ClearInternals));
        }

        /// <summary>
        /// Unhooks every model and view handler before dropping references, so disposed models
        /// cannot call back into this control.
        /// </summary>
        private void ClearInternals()
        {
            if (displayOptionsViewModel != null)
            {
                // A new delegate for the same method and target compares equal to the one added,
                // so this removal works without the original instance.
                displayOptionsViewModel.PropertyChanged -= new PropertyChangedEventHandler(DisplayOptionsViewModel_PropertyChanged);
            }

            this.displayOptions.DataContext = null;
            this.navigationView.DataContext = null;

            if (navigation != null)
            {
                ((INotifyPropertyChanged)navigation).PropertyChanged -= this.modelPropertyChangedDelegate;
                ((IDisposable)navigation).Dispose();
            }

            if (displayModeModel != null)
            {
                ((INotifyPropertyChanged)displayModeModel).PropertyChanged -= this.modelPropertyChangedDelegate;
            }

            // With navigation and vm null, the pan, zoom, rotate and navigation methods do nothing
            // until the next initialization rebuilds them.
            navigation = null;
            displayModeModel = null;
            // A null document also makes ModelPropertyChanged ignore any notifications that still
            // arrive.
            this.PreviewDocument = null;

            if (this.vm != null)
            {
                vm.DisplayStateChanged -= new EventHandler(this.PreviewControl_DisplayStateChanged);
                ((INotifyPropertyChanged)vm).PropertyChanged -= new PropertyChangedEventHandler(this.PreviewControl_PropertyChanged);
            }

            vm = null;
            content.Content = null;

            cntViewSlider.Visibility = Visibility.Collapsed;
            cntViewSliderV.Visibility = Visibility.Collapsed;

            // Clearing currentViewState stops the queued refresh callbacks from updating pages.
            currentViewState = null;
            this.documentInfoView.DataContext = null;

            DisableCommands();
            // The spinner stops because no render is pending once the view is gone.
            loadingImage.Spinning = false;
        }
        
        // Using the booklet and center staple fold settings, decides if we need to display in one page view or spread view.
        EPreviewType DeriveDisplayModeFromDocument(IPreviewDocument previewDocument)
        {
            // Spread view is chosen only when the document has sheets and either center staple
            // fold or booklet is enabled; a null or empty document gives single page view.
            EPreviewType result = EPreviewType.OnePageOrSpreadView;
            if ((previewDocument != null)
                && (previewDocument.SheetCollection.Count > 0))
            {
                // 'as' yields null when a setting is missing or of another type, and a null
                // setting counts as disabled.
                var bookletViewSetting = previewDocument.Settings.GetSetting(SettingNameEnum.BookletSetting) as BookletSetting;
                var centerStapleFoldViewSetting = previewDocument.Settings.GetSetting(SettingNameEnum.CenterStapleFoldSetting) as CenterStapleFoldSetting;
                
                // For example, booklet enabled with center staple fold disabled gives BookletView;
                // both disabled gives OnePageOrSpreadView.
                if ((centerStapleFoldViewSetting != null && centerStapleFoldViewSetting.Enabled)
                    || (bookletViewSetting != null && bookletViewSetting.Enabled))
                {
                    result = EPreviewType.BookletView;
                }
                else
                {
                    result = EPreviewType.OnePageOrSpreadView;
                }
            }
            return result;
        }

        Size ViewAreaSize
        {
            // Before the first layout pass ActualWidth and ActualHeight are 0, which is why the
            // initialization forces layout before reading this.
            get { return new Size(contentContainer.ActualWidth, contentContainer.ActualHeight); }
        }

        void UpdateView()
        {
            // Expects displayModeModel and navigation to exist; its callers run it after the
            // initialization or after a navigation rebuild.
            UpdatePreviewControl(this.PreviewDocument, ZoomMode, ZoomValue, OffsetValue, RotateMode, displayModeModel.DisplayMode, ViewAreaSize, navigation.Current);
        }

        void UpdatePreviewControl(IPreviewDocument documentArg, EZoomType zoomModeArg, uint zoomValueArg, Point offsetArg, ERotationType rotationModeArg, EPreviewType displayModeArg, Size viewSize, Object currentViewState)
        {
            // Resubscribes to the booklet and fold settings of the current document; it uses
            // this.PreviewDocument, not the documentArg parameter.
            InitializeAppropriateViewModel(this.PreviewDocument);

            // clean up existing view
            if (this.vm != null)
            {
                // The old view model's handlers are removed before replacement, so it cannot push
                // state into this control afterwards.
                vm.DisplayStateChanged -= new EventHandler(this.PreviewControl_DisplayStateChanged);
                ((INotifyPropertyChanged)vm).PropertyChanged -= new PropertyChangedEventHandler(this.PreviewControl_PropertyChanged);
            }

            // set new view
            this.vm = GetViewForDisplayType(displayModeArg, currentViewState);
            // The new view is subscribed before UpdateViewModel, so state changes it raises while
            // being configured reach PreviewControl_DisplayStateChanged.
            this.vm.DisplayStateChanged += new EventHandler(this.PreviewControl_DisplayStateChanged);
            ((INotifyPropertyChanged)vm).PropertyChanged += new PropertyChangedEventHandler(this.PreviewControl_PropertyChanged);

            // set up new view properties
            UpdateViewModel(zoomModeArg, zoomValueArg, rotationModeArg, offsetArg, viewSize);

            // data bind the display options
            displayOptionsViewModel = new DisplayOptionsViewModel((IZoom)vm, (IRotation)vm, PreviewToolTipState);
            // The options view model is rebuilt for each new view because it wraps that view's
            // IZoom and IRotation.
            displayOptionsViewModel.PropertyChanged += new PropertyChangedEventHandler(DisplayOptionsViewModel_PropertyChanged);
            displayOptions.DataContext = displayOptionsViewModel;

            // The spinner turns on with each new view. ClearInternals turns it off, and so does
            // PreviewControl_PropertyChanged when the view raises its render status as Rendered.
            loadingImage.Spinning = true;
        }

        void DisplayOptionsViewModel_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // All five visited flags are copied on every property change, whichever property was
            // named.
            PreviewToolTipState.ZoomMaximumStateVisited = ((DisplayOptionsViewModel)s).ZoomMaximumStateVisited;
            PreviewToolTipState.ZoomActualStateVisited = ((DisplayOptionsViewModel)s).ZoomActualSizeStateVisited;
            PreviewToolTipState.ZoomFitPageStateVisited = ((DisplayOptionsViewModel)s).ZoomFitToPageStateVisited;
            PreviewToolTipState.ZoomFitWidthOrHeightStateVisited = ((DisplayOptionsViewModel)s).ZoomFitToWidthOrHeightStateVisited;
            PreviewToolTipState.ZoomMinimumStateVisited = ((DisplayOptionsViewModel)s).ZoomMinimumStateVisited;
        }

        void PreviewControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The spinner is only updated while something is subscribed to RenderStatusChanged.
            if ((e.PropertyName == SinglePageView.RenderStatusPropertyName ||
                 e.PropertyName == WELTAREL.PreviewAreaControlLib.View.SpreadView.RenderStatusPropertyName) && RenderStatusChanged != null)
            {
                // Any status other than Rendered keeps the spinner running.
                loadingImage.Spinning = vm.RenderStatus != EPreviewRenderStatus.Rendered;
                RenderStatusChanged(this, new RenderStatusEventArgs(vm.RenderStatus));
            }
        }

        void UpdatePreview(Object currentViewState)
        {
            UpdateViewModel(ZoomMode, ZoomValue, RotateMode, OffsetValue, ViewAreaSize);
            // The settings are applied before the pages are replaced, so the new pages use the
            // current zoom, rotation and offset.
            vm.DisplayedPages = currentViewState;
        }

        void UpdateViewModel(EZoomType zoomModeArg, uint zoomValueArg, ERotationType rotationModeArg, Point offsetArg, Size viewSize)
        {
            // Zoom, rotation and offset are written after the viewport size.
            vm.ViewAreaSize = viewSize;

            ((IZoom)vm).ZoomMode = zoomModeArg;

            // ZoomValue is applied only in manual mode, because the fit modes derive their own
            // zoom value.
            if (zoomModeArg == EZoomType.Manual)
                ((IZoom)vm).ZoomValue = zoomValueArg;

            ((IRotation)vm).RotationMode = rotationModeArg;
            ((IOffset)vm).OffsetValue = offsetArg;
        }

        void PreviewControl_DisplayStateChanged(object sender, EventArgs e)
        {
            // Copies view model state back into the dependency properties, so their change events
            // report what the view model settled on, not what was requested.
            currentViewState = vm.DisplayedPages;
            // ZoomValue is read from the view rather than requested, so after a fit mode it holds
            // the zoom the view computed.
            this.ZoomValue = ((IZoom)vm).ZoomValue;
            this.ZoomMode = ((IZoom)vm).ZoomMode;

            // The rotation becomes a LayoutTransform on the view, so layout uses the rotated size:
            // Rotate270 gives a RotateTransform of 270 degrees.
            this.RotateMode = ((IRotation)vm).RotationMode;

            ((FrameworkElement)vm).LayoutTransform = new RotateTransform( MapRotationTypeToAngle( RotateMode ) );

            // Writing OffsetValue runs OnOffsetValueChanged, which hands the same offset back to
            // the view; WPF skips the callback when the offset is unchanged.
            this.OffsetValue = ((IOffset)vm).OffsetValue;

            try
            {
                // The pan is a RenderTransform on the content host, so moving it does not trigger
                // a new layout pass.
                content.RenderTransform = new TranslateTransform(OffsetValue.X, OffsetValue.Y);

                // Offsets are negative as the content moves left or up, while the scroll bar value
                // is positive: offset -40 shows as 40.
                cntViewSlider.Value = ((IOffset)vm).OffsetValue.X * -1;
                // The maximum comes from the view's largest offset, so the scroll bar range
                // matches the pannable distance.
                cntViewSlider.Maximum = ((IOffset)vm).MaxOffsetValue.X;
                cntViewSlider.Visibility = ((IOffset)vm).IsHorizontalScrollbarVisible ? Visibility.Visible : Visibility.Collapsed;

                cntViewSliderV.Value = ((IOffset)vm).OffsetValue.Y * -1;
                cntViewSliderV.Maximum = ((IOffset)vm).MaxOffsetValue.Y;
                cntViewSliderV.Visibility = ((IOffset)vm).IsVerticalScrollbarVisible ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // A failure here is only traced; the scroll bar updates after the failing line are
                // skipped.
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Rotate0 or an unknown rotation maps to 0 degrees.
        /// </summary>
        double MapRotationTypeToAngle( ERotationType rotationType )
        {
            // The angle starts at 0 so Rotate0 and any other value fall through to no rotation.
            double angle = 0;
            
            switch ( rotationType )
            {
                case ERotationType.Rotate90:
                    angle = 90;
                    break;
                case ERotationType.Rotate180:
                    angle = 180;
                    break;
                case ERotationType.Rotate270:
                    angle = 270;
                    break;
                default:
                    break;
            }
            
            return angle;
        }


        IPreviewDocumentView GetViewForDisplayType(EPreviewType displayModeArg, object currentPages)
        {
            switch (displayModeArg)
            {
                case EPreviewType.OnePageOrSpreadView:
                    {
                        // Single page mode chooses its view from the number of pages: one page
                        // gives SinglePageView, two give SpreadView, any other count throws. A
                        // value that is not a DisplayedPage array falls through to null.
                        DisplayedPage[] displayedPages = currentPages as DisplayedPage[];

                        if (displayedPages != null)
                        {
                            if (displayedPages.Length == 1)
                            {
                                return GetViewForSinglePageView(currentPages);
                            }
                            else if (displayedPages.Length == 2)
                            {
                                return GetViewForSpreadView(currentPages);
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException();
                            }
                        }
                        break;
                    }
               case EPreviewType.BookletView:
                    {
                        // Booklet mode builds its view from whatever pages the booklet navigation
                        // model reports as current.
                        return GetViewForBookletView(currentPages);
                    }            
            }

            return null;
        }

        void UpdateNewViewState()
        {
          // The view object itself is the displayed content; it is also what
          // OnSavePreviewAreaImage renders.
          content.Content = this.vm;                    
        }

        private void UpdateLocationIndex(int locationIndex)
        {
            // Switches navigation models while keeping the position: the converter turns the old
            // model's location index into the matching index in the new one.
            this.navigationView.DataContext = null;

            // clean up old model
            INavigable oldNavigation = this.navigation;

            //set new model
            INavigable newNavigation = GetNavigationModel(this.DisplayMode, this.PreviewDocument);

            // convert location to new model
            if (oldNavigation != null)
            {
                ((INotifyPropertyChanged)oldNavigation).PropertyChanged -= this.modelPropertyChangedDelegate;
                ((IDisposable)oldNavigation).Dispose();

                // A converter is used only when an old model exists; without one the given
                // locationIndex is used directly, as PreviewDocument_SettingChanged relies on when
                // it passes 0.
                INavigationConverter navConverter = NavigationConverterFactory.GetConverter(oldNavigation, newNavigation);
                locationIndex = navConverter.Convert(locationIndex);
            }

            // Assign Location
            this.navigation = newNavigation;

            // GoTo runs before this control subscribes, so the initial move does not re-enter
            // ModelPropertyChanged.
            this.navigation.GoTo(locationIndex);

            ((INotifyPropertyChanged)this.navigation).PropertyChanged += this.modelPropertyChangedDelegate;
                
            if (this.navigationViewModel != null)
            {
                this.navigationViewModel.Dispose();
            }
            // The navigation panel binds to a new view model wrapping the new navigation model;
            // the old view model is disposed first.
            this.navigationViewModel = new NavigationViewModel(this.navigation, this.PreviewDocument);

            this.navigationView.DataContext = this.navigationViewModel;
        }

        INavigable GetNavigationModel(EPreviewType m, IPreviewDocument previewDocument)
        {
            INavigable mode = null;
            switch (m)
            {
                case EPreviewType.OnePageOrSpreadView:
                    mode = GetOnePageViewModel(previewDocument); break;
                case EPreviewType.BookletView:                    
                    mode = GetBookletViewModel(previewDocument); break;
                default:
                    // Only the two known display modes have navigation models; any other value
                    // throws.
                    throw new Exception("Not Supported Display Mode");
            }
            return mode;
        }

        private void ContentArea_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Dragging pans by the mouse delta since the last move; mouse capture keeps the
                // moves coming when the pointer leaves the area.
                lastMousePosition = e.GetPosition(this);
                // The move handler is attached only while the left button is down and is removed
                // again in ContentArea_MouseUp.
                this.MouseMove += new MouseEventHandler(this.ContentArea_MouseMove);
                contentArea.CaptureMouse();
            }
        }

        private void ContentArea_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released)
            {
                // Removing a new delegate for the same method works because delegates with the
                // same target and method compare equal.
                this.MouseMove -= new MouseEventHandler(this.ContentArea_MouseMove);
                contentArea.ReleaseMouseCapture();
            }
        }

        private void ContentArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (vm == null)
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Positions are taken relative to the control, so a move from (100,50) to (110,45)
                // pans by (10,-5).
                Point position = e.GetPosition(this);
                ((IOffset)vm).Pan(new Point(position.X - lastMousePosition.X, position.Y - lastMousePosition.Y));
                lastMousePosition = position;
            }
        }

        private void ContentArea_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (vm == null)
            {
                return;
            }

            // Ctrl with the wheel zooms about the pointer; the wheel alone pans vertically by
            // CanvasScrollValue.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                Point position = e.GetPosition(contentArea);

                // In WPF a positive Delta means the wheel turned forward, away from the user,
                // which zooms in here.
                if (e.Delta > 0)
                {
                    ((IZoom)vm).ZoomIn(position);
                }
                else
                {
                    ((IZoom)vm).ZoomOut(position);
                }
            }
            else if (e.Delta > 0)
            {
                ((IOffset)vm).Pan(new Point(0, CanvasScrollValue));
            }
            else
            {
                ((IOffset)vm).Pan(new Point(0, CanvasScrollValue * -1));
            }
        }

        private void ContentContainer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (vm != null)
            {
                // The view follows every container resize; UpdateLayout(double) adds a full reset
                // on top of this.
                vm.ViewAreaSize = e.NewSize;
            }

            // The spinner is sized to a tenth of the control: a 800x600 control gives an 80x60
            // spinner.
            double spinnerScale = 0.1;
            loadingImage.Width = this.ActualWidth * spinnerScale;
            loadingImage.Height = this.ActualHeight * spinnerScale;
        }

        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The horizontal offset is kept while only the vertical one is replaced, and the
            // horizontal handler does the reverse.
            if (vm != null)
            {
                // Scroll bar values are negated back into offsets, the inverse of the mapping in
                // PreviewControl_DisplayStateChanged.
                Point offset = new Point(((IOffset)vm).OffsetValue.X, e.NewValue * -1);
                ((IOffset)vm).OffsetValue = offset;
            }
        }

        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (vm != null)
            {
                Point offset = new Point(e.NewValue * -1, ((IOffset)vm).OffsetValue.Y);
                ((IOffset)vm).OffsetValue = offset;
            }
        }

        /// <summary>
        /// Only the two panels are toggled; the public command methods keep working through their
        /// own null checks.
        /// </summary>
        private void EnableCommands()
        {
            displayOptions.IsEnabled = true;
            navigationView.IsEnabled = true;
        }

        private void DisableCommands()
        {
            displayOptions.IsEnabled = false;
            navigationView.IsEnabled = false;
        }

        #region MVVM Models        

        /// <summary>
        /// Bound to the navigation panel and recreated whenever the navigation model is replaced.
        /// </summary>
        NavigationViewModel navigationViewModel;
        DisplayOptionsViewModel displayOptionsViewModel;

        /// <summary>
        /// Holds the active display mode; the DisplayMode dependency property mirrors it in both
        /// directions.
        /// </summary>
        DisplayModeModel displayModeModel;
        /// <summary>
        /// The current navigation model; it is replaced whenever the display mode changes and is
        /// null after Clear.
        /// </summary>
        INavigable navigation;
        PropertyChangedEventHandler modelPropertyChangedDelegate;     
        #endregion

        #region MVC Views & Models        
        
        /// <summary>
        /// The current view; the code casts it to IZoom, IOffset, IRotation and IResetable as well
        /// as FrameworkElement.
        /// </summary>
        IPreviewDocumentView vm;
        Dispatcher dispatcher;
        /// <summary>
        /// The last pages the view reported, compared by the navigation model when deciding whether
        /// a refresh is needed.
        /// </summary>
        object currentViewState;
        Point lastMousePosition;

        /// <summary>
        /// Parameterless callback type used for work queued on the dispatcher.
        /// </summary>
        private delegate void InitPreviewDelegate();

        #region Constants
        /// <summary>
        /// Property names that ModelPropertyChanged compares against; DisplayModelDisplayMode and
        /// NavigationLocationIndex also name registered dependency properties.
        /// </summary>
        const string DisplayModelDisplayMode = "DisplayMode";
        const string NavigationLocationIndex = "LocationIndex";
        const string NavigationCurrent = "Current";

        const string IResetableCanReset = "CanReset";
        #endregion
        #endregion

        #region Model        
        OnePageOrSpreadNavigationModel GetOnePageViewModel(IPreviewDocument previewDocument)
        {
            // The one page navigation model works from the sheets and the map from logical sides
            // to sheets.
            return new OnePageOrSpreadNavigationModel(previewDocument.SheetCollection,
                                             previewDocument.LogicalSidePreviewDocSheetMap);
        }
        
        BookletViewNavigationModel GetBookletViewModel(IPreviewDocument previewDocument)            
        {
            // The booklet navigation model takes the whole document together with the same logical
            // side map.
            return new BookletViewNavigationModel(previewDocument, previewDocument.LogicalSidePreviewDocSheetMap);
        }

        #endregion
        
        #region View        
        IPreviewDocumentView GetViewForSinglePageView(object currentPages)
        {
            return new SinglePageView((DisplayedPage[])currentPages);
        }

        IPreviewDocumentView GetViewForSpreadView(object currentPages)
        {
            return new SpreadView((DisplayedPage[])currentPages);
        }

        IPreviewDocumentView GetViewForBookletView(object currentPages)
        {
            // Booklet mode reuses SinglePageView with the pages the booklet navigation reports.
            return new SinglePageView((DisplayedPage[])currentPages);
        }

        #endregion        

        /// <summary>
        /// The settings currently subscribed to; InitializeAppropriateViewModel swaps them when the
        /// view is rebuilt.
        /// </summary>
        private WELTAREL.PreviewDocument.Settings.CenterStapleFoldSetting centerStapleFoldSetting = null;
        private WELTAREL.PreviewDocument.Settings.BookletSetting          bookletSetting          = null;

        /// <summary>
        /// Runs on every view rebuild, so it unsubscribes first to keep a single handler per
        /// setting object.
        /// </summary>
        private void InitializeAppropriateViewModel(IPreviewDocument previewDocument)
        {
            if (centerStapleFoldSetting != null)
            {
                centerStapleFoldSetting.PropertyChanged -= new PropertyChangedEventHandler(PreviewDocument_SettingChanged);
            }

            if (bookletSetting != null)
            {
                bookletSetting.PropertyChanged -= new PropertyChangedEventHandler(PreviewDocument_SettingChanged);
            }

            if (previewDocument != null && previewDocument.Settings != null)
            {
                centerStapleFoldSetting = previewDocument.Settings.GetSetting(SettingNameEnum.CenterStapleFoldSetting) as CenterStapleFoldSetting;
                if (centerStapleFoldSetting != null)
                {
                    centerStapleFoldSetting.PropertyChanged += new PropertyChangedEventHandler(PreviewDocument_SettingChanged);
                }

                bookletSetting = previewDocument.Settings.GetSetting(SettingNameEnum.BookletSetting) as BookletSetting;
                if (bookletSetting != null)
                {
                    bookletSetting.PropertyChanged += new PropertyChangedEventHandler(PreviewDocument_SettingChanged);
                }
            }
        }
        
        private void PreviewDocument_SettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WELTAREL.PreviewDocument.Settings.CenterStapleFoldSetting.EnabledPropertyName || 
                e.PropertyName == WELTAREL.PreviewDocument.Settings.BookletSetting.EnabledPropertyName )
            {
                // Rebuilds only when a setting became disabled; the rebuild starts again at
                // location 0.
                if (((centerStapleFoldSetting != null) && (centerStapleFoldSetting.Enabled == false)) ||
                    ((bookletSetting          != null) && (bookletSetting.Enabled          == false)))
              {
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new InitPreviewDelegate(delegate()
                {
                    // The rebuild runs on the dispatcher, after any work already queued there.
                    if (navigation != null)
                    {
                        ((INotifyPropertyChanged)navigation).PropertyChanged -= this.modelPropertyChangedDelegate;
                        ((IDisposable)navigation).Dispose();
                  }
                  // With navigation null, UpdateLocationIndex below finds no old model and starts
                  // the new one at location 0 without conversion.
                  navigation = null;
                  if (displayModeModel != null)
                  {
                    ((INotifyPropertyChanged)displayModeModel).PropertyChanged -= this.modelPropertyChangedDelegate;
                  }
                  displayModeModel = new DisplayModeModel(DeriveDisplayModeFromDocument(this.PreviewDocument));
                  ((INotifyPropertyChanged)displayModeModel).PropertyChanged += this.modelPropertyChangedDelegate;
                  // Writing the derived mode keeps the dependency property in step with the new
                  // model before the navigation rebuild.
                  DisplayMode = displayModeModel.DisplayMode;
                  UpdateLocationIndex(0);
                  UpdateView();
                  UpdateNewViewState();
                }));
              }
            }
        }
              
        /// <summary>
        /// The most recent state with a document; every deferred callback compares its own state
        /// with this field, and Clear does not reset it.
        /// </summary>
        IPreviewAreaState _previewAreaState = null;

        private void PreviewControl_GeneratedMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Required to set focus on the image area, so keyboard commands will trigger the Image Viewer's Key bindings
            layoutRoot.Focus(); 
            // Marking the click handled keeps it from bubbling past the preview area once focus
            // has moved here.
            e.Handled = true;
        }
    }
}
