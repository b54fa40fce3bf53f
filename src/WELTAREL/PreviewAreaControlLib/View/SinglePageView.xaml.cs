using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewAreaControlLib.View;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

using WELTAREL.Rasterizer;

namespace WELTAREL.PreviewAreaControlLib.View
{
    public partial class SinglePageView : UserControl, IPreviewDocumentView, IZoom, IRotation, IOffset, IResetable, INotifyPropertyChanged, IPreviewDisplayContentManager
    {
        #region constants
        private const double DISTANCE_FROM_BOTTOM_TO_HOLE_CENTER = 13; // [mm]
        private const double DISTANCE_FROM_LEFT_TO_HOLE_CENTER = 13; // [mm]
        private const double GAP_BETWEEN_PAGES = 4;  // [mm]
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the simulated sheet side from one or two displayed pages; a null array or two
        /// null entries is not handled here, because the sheet is read from entry 0 or else entry
        /// 1.
        /// </summary>
        public SinglePageView(DisplayedPage[] displayedPages)
        {
            this.InitializeComponent();
            DataContext = this;

            // Must exist before GetDisplayedSheetSideInfo, which hands this same scale object to
            // the device simulation view model so later zoom changes reach it.
            _previewScale = new PreviewScale();


            _displayedPages = displayedPages;
            
            DisplayedSheetSideInfo displayedInfo;
            
            GetDisplayedSheetSideInfo(displayedPages, out displayedInfo);
            _sheetSideSize = displayedInfo.SheetSideSize;
            ViewableSheetSides = displayedInfo.SheetSideSimulationInfo;

            // The content manager is built with the default (empty) view area size, since
            // ViewAreaSize cannot be set before the state model exists.
            _contentManager = new OnePageViewContentManager(_sheetSideSize, ViewAreaSize, GAP_BETWEEN_PAGES, DISTANCE_FROM_LEFT_TO_HOLE_CENTER, DISTANCE_FROM_BOTTOM_TO_HOLE_CENTER);

            // The state model is created after the content manager because it takes this view as
            // its content source and may query sizes through it.
            _stateModel = new OnePagePreviewDisplayStateModel(this);
            // OnDisplayStateChanged is the single place where state model changes become
            // DisplayStateChanged and PropertyChanged notifications.
            _stateModel.DisplayStateChanged += new DisplayStateChangedDelegate(OnDisplayStateChanged);

            InitializeRenderStatusEventTrigger();
        }
        #endregion

        #region Property Update
        /// <summary>
        /// Typed as object for binding; a value that is not a DisplayedPage array stores null and
        /// leaves the sheet size, viewable sheet sides and content manager as they were.
        /// </summary>
        public Object DisplayedPages
        {
            get { return _displayedPages; }

            set
            {
                this._displayedPages = value as DisplayedPage[];

                if (_displayedPages != null)
                {
                    DisplayedSheetSideInfo displayedInfo;

                    GetDisplayedSheetSideInfo(_displayedPages, out displayedInfo);
                    _sheetSideSize = displayedInfo.SheetSideSize;

                    ViewableSheetSides = displayedInfo.SheetSideSimulationInfo;

                    // Rebuilt because the sheet side size can differ for the new pages; the state
                    // model keeps its zoom, rotation and offset and is not notified here.
                    _contentManager = new OnePageViewContentManager(_sheetSideSize, ViewAreaSize, GAP_BETWEEN_PAGES, DISTANCE_FROM_LEFT_TO_HOLE_CENTER, DISTANCE_FROM_BOTTOM_TO_HOLE_CENTER);
                }
            }
        }

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event PropertyChangedEventHandler PropertyChanged; // Implements INotifyPropertyChanged

        /// <summary>
        /// Filled by the static constructor; every name in it is raised on each display state
        /// change.
        /// </summary>
        private static string[] PropertiesToInvokeChangedEvents;

        private DisplayedPage[] _displayedPages;

        public static string ViewableSheetSidesPropertyName = nameof(ViewableSheetSides);

        public SimulationInfoCollection ViewableSheetSides
        {
            get
            {
                return _viewableSheetSides;
            }

            set
            {
                _viewableSheetSides = value;
                InvokePropertyChanged(ViewableSheetSidesPropertyName);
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
                // Forwarded so the state model can recompute fit zooms, offsets and scrollbars;
                // setting this before the state model exists would throw.
                _stateModel.ViewAreaSize = value;
            }
        }

        #endregion

        #region Events
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler DisplayStateChanged;  
        #endregion

        #region IZoom Implementation
        public uint[] ZoomList
        {
            get
            {
                // Zoom values cross IZoom as unsigned thousandths, so 1000 means 100%.
                return (uint[])_stateModel.ZoomList;
            }
        }

        public static string ZoomModePropertyName = nameof(ZoomMode);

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

        public static string ZoomValuePropertyName = "ZoomValue";

        // implements IZoom.ZoomValue property
        public uint ZoomValue
        {
            get
            {
                // Rounded so that a scale like 0.9999 reads back as 1000 rather than 999; the
                // Fit*Zoom getters truncate instead.
                return (uint)(Math.Round(_stateModel.ZoomValue*1000));
            }

            set
            {
                // Inverse of the getter: 1500 becomes a scale of 1.5.
                _stateModel.ZoomValue = ((double)value) / 1000;
            }
        }
        
        // implements IZoom.FitPageZoom property
        public uint FitPageZoom
        {
            get
            {
                return (uint)(_stateModel.FitPageZoom*1000);
            }
        }
        
        // implements IZoom.FitWidthZoom property
        public uint FitWidthZoom
        {
            get
            {
                return (uint)(_stateModel.FitWidthZoom*1000);   
            }
        }

        // implements IZoom.FitHeightZoom property
        public uint FitHeightZoom
        {
            get
            {
                return (uint)(_stateModel.FitHeightZoom * 1000);                
            }
        }

        // implements IZoom.ZoomValueMin property
        public uint ZoomValueMin
        {
            get
            {
                // Assumes ZoomList is sorted ascending and not empty.
                return _stateModel.ZoomList[0];
            }
        }

        // implements IZoom.ZoomValueMax property
        public uint ZoomValueMax
        {
            get
            {
                return _stateModel.ZoomList[_stateModel.ZoomList.Length - 1];                
                
            }
        }

        /// <summary>
        /// Zoom in 1 size
        /// </summary>
        public void ZoomIn()
        {
            _stateModel.ZoomIn();
        }

        /// <summary>
        /// Zoom Out 1 size
        /// </summary>
        public void ZoomOut()
        {
            _stateModel.ZoomOut();
        }

        public void ZoomTo(uint scale)
        {
            // Decimal division keeps thousandths exact, so 1250 becomes exactly 1.25.
            _stateModel.ZoomTo((decimal)scale / 1000);
        }

        #endregion

        #region IZoomFocus Implementation

        /// <summary>
        /// Zoom In to the next scale level focusing on point
	    /// </summary>
	    /// <param name="focusPoint">point to zoom to</param>
        public void ZoomIn(Point focusPoint)
        {
            _stateModel.ZoomIn(focusPoint);
        }

        /// <summary>
        /// Zoom Out to the next scale level focusing on point
	    /// </summary>
	    /// <param name="focusPoint">point to zoom to</param>
        public void ZoomOut(Point focusPoint)
        {
            _stateModel.ZoomOut(focusPoint);
        }

        /// <summary>
        /// Determines whether Zoom In to the next scale level is possible
        /// </summary>
        /// <returns>true if zoom can occur</returns>
        public bool CanZoomIn()
        {
            return _stateModel.CanZoomIn();        
        }

        /// <summary>
        /// Determines whether Zoom Out to the next scale level is possible
        /// </summary>
        /// <returns>true if zoom can occur</returns>
        public bool CanZoomOut()
        {
            return _stateModel.CanZoomOut();
        }

        /// <summary>
        /// Determines whether Zoom To scale level is possible
        /// </summary>
        /// <returns>true if zoom can occur</returns>
        public bool CanZoomTo(uint scale)
        {
            return _stateModel.CanZoomTo((decimal)scale / 1000);        
        }
        #endregion

        #region IRotation Implementation

        public static string RotationModePropertyName = nameof(RotationMode);

        public ERotationType RotationMode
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

        public int RotationAngle
        {
            get { return _stateModel.Angle; }
        }

        /// <summary>
        /// Rotate content 90 degrees anti-clockwise
        /// </summary>
        public void RotateLeft()
        {
            _stateModel.RotateLeft();
        }

        /// <summary>
        /// Rotate content 90 degree clockwise
        /// </summary>
        public void RotateRight()
        {
            _stateModel.RotateRight();
        }

        /// <summary>
        /// Rotates the content 180 degrees clockwise.
        /// </summary>
        public void Rotate180()
        {
            _stateModel.Rotate180();
        }

        /// <summary>
        /// Reset rotation state to top left
        /// </summary>
        public void ResetRotation()
        {
            _stateModel.ResetRotation();
        }

        /// <summary>
        /// Determines whether ability to reset rotation to top left is possible
        /// </summary>
        /// <returns>true if state can be reset</returns>
        public bool CanResetRotation()
        {
            return _stateModel.CanResetRotation();
        }
        #endregion

        #region IOffset Implementation

        /// <summary>
        /// Pan content to the given direction if possible
        /// </summary>
        /// <param name="deltaPointMovement">movement point</param>
        public void Pan(Point deltaPointMovement)
        {
            _stateModel.Pan(deltaPointMovement);
        }

        /// <summary>
        /// Determines if Pan() method is possible
        /// </summary>
        /// <param name="deltaPointMovement">movement point</param>
        /// <returns></returns>
        public bool CanPan(Point deltaPointMovement)
        {
            return _stateModel.CanPan(deltaPointMovement);            
        }

        // Determines wether PanLeft is possible
        public bool CanPanLeft()
        {
            return _stateModel.CanPanLeft();
        }

        // Determines wether PanRight is possible
        public bool CanPanRight()
        {
            return _stateModel.CanPanRight();
        }

        // Determines wether PanDown is possible
        public bool CanPanDown()
        {
            return _stateModel.CanPanDown();
        }

        // Determines wether PanUp is possible
        public bool CanPanUp()
        {
            return _stateModel.CanPanUp();
        }
        #endregion

        #region Offset property

        public static string OffsetValuePropertyName = "OffsetValue";

        public Point OffsetValue
        {
            get
            {
                return _stateModel.Offset;
            }

            set
            {
                // NaN and infinite offsets are dropped silently, so a binding that produces them
                // leaves the offset unchanged.
                if (!(Double.IsNaN(value.X) || Double.IsNaN(value.Y) || Double.IsNegativeInfinity(value.X)
                    || Double.IsNegativeInfinity(value.Y) || Double.IsPositiveInfinity(value.X) || Double.IsPositiveInfinity(value.Y)))
                {
                    _stateModel.Offset = value;
                }
            }
        }

        public static string MaxOffsetValuePropertyName = "MaxOffsetValue";
        public Point MaxOffsetValue
        {
            get
            {
                return this._stateModel.OffsetMax;
            }
        }

        public bool IsVerticalScrollbarVisible
        {
            get
            {
                return _stateModel.IsVerticalScrollbarVisible;
            }
        }

        public bool IsHorizontalScrollbarVisible
        {
            get
            {
                return _stateModel.IsHorizontalScrollbarVisible;
            }
        }
        #endregion

        #region Resetable
        /// <summary>
        /// Determines wether reset is currently possible
        /// </summary>
        public bool CanReset
        {
            get
            {
                return ((IResetable)_stateModel).CanReset;
            }
        }

        /// <summary>
        /// Performs resetting of all the zoom, rotate and pan states back to their respective "reset" value.  
        /// </summary>
        public void Reset()
        {
            ((IResetable)_stateModel).Reset();
        }
        #endregion

        #region State changed handler
        /// <summary>
        /// Called when state is changed.
        /// Invokes the all the client's registered PropertyChanged event for each property names defined.
        /// </summary>
        void OnDisplayStateChanged()
        {
            // The shared preview scale follows the zoom first, so the simulated content matches
            // before any listener reacts.
            _previewScale.Scale = _stateModel.ZoomValue;

            if (DisplayStateChanged != null)
            {
                DisplayStateChanged(this, new EventArgs());
            }


            // Raise PropertyChanged for each display state property
            foreach (string propertyName in PropertiesToInvokeChangedEvents)
            {
                InvokePropertyChanged(propertyName);
            }
        }
        #endregion

        #region Content Manager

        /// <summary>
        /// Returns the values of the first and second page of the given sheetside as an array.
        /// The values of the second page will be null when only the first page exists.
        /// </summary>
        /// <param name="displayedPages">displayed pages (left/right page)</param>
        /// <param name="logicalPageLayout">logical layout of the sheetside</param>
        /// <param name="sheet">sheet to simulate</param>
        /// <param name="sheetSide">side of the sheet to simulate</param>
        /// <returns>BookletPage[] array of size 2.</returns>
        private BookletPage[] GetBookletPages(DisplayedPage[] displayedPages, out ELogicalPageLayout logicalPageLayout, out IPreviewDocumentSheet sheet, out ESheetSide sheetSide)
        {

            // Index 0 is the left or first page and index 1 the right or second page; an entry
            // stays null when its displayed page is null or when no page position matches.
            BookletPage[] pages = new BookletPage[2];
            logicalPageLayout = ELogicalPageLayout.SideBySide;

            // Binding position comes from whichever sheet is present; it is dereferenced only when
            // both pages exist, so that case needs a BindingPositionSetting.
            BindingPositionSetting bindingSetting =
                (displayedPages[0] != null ? displayedPages[0].PreviewDocumentSheet : displayedPages[1].PreviewDocumentSheet).Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;

            if (IsInBookletMode(displayedPages))
            {
                // Pages in SCW or FF
                logicalPageLayout = ELogicalPageLayout.SideBySide;

            }
            else if (IsInCenterStaplingMode(displayedPages))
            {
                // in Center Staple Mode the logical sheetside is landscape
                logicalPageLayout = ELogicalPageLayout.Overlap;
            }           

            
            if (displayedPages[0] != null)
            {
                pages[0] = new BookletPage();
                IPreviewDocumentSheetSide sss =
                        displayedPages[0].SheetSide == ESheetSide.Front
                        ? displayedPages[0].PreviewDocumentSheet.FrontSide : displayedPages[0].PreviewDocumentSheet.BackSide;
                foreach (KeyValuePair<IPreviewPage, Point> page in sss.PageCollection)
                {
                    // A single page on a non-booklet side is taken as is, whatever its position.
                    if (!IsInBookletMode(displayedPages) && sss.PageCollection.Count == 1)
                    {

                        // process simple, no booklet pages
                        pages[0].PreviewPage= page.Key;
                        pages[0].SourceDisplayedPage = displayedPages[0];
                        break;
                    }

                    // There are booklet pages

                    // Point: x=0 is left page, x=1 is right page
                    //        y=0 is first OD page, y=1 is second OD page
                    // if x < 1, it is left or first page
                    // if y < 1 it is first page or second page

                    if (page.Value.X < 1d && page.Value.Y < 1d)
                    {
                        pages[0].PreviewPage = page.Key;
                        pages[0].SourceDisplayedPage = displayedPages[0];
                        break;
                    }

                }
            }

            if (displayedPages[1] != null)
            {
                pages[1] = new BookletPage();
                IPreviewDocumentSheetSide sss =
                    displayedPages[1].SheetSide == ESheetSide.Front
                    ? displayedPages[1].PreviewDocumentSheet.FrontSide :
                    displayedPages[1].PreviewDocumentSheet.BackSide;
                foreach (KeyValuePair<IPreviewPage, Point> page in sss.PageCollection)
                {
                    if (!IsInBookletMode(displayedPages) && sss.PageCollection.Count == 1)
                    {
                        // process simple, no booklet pages
                        pages[1].PreviewPage = page.Key;
                        pages[1].SourceDisplayedPage = displayedPages[1];
                        break;
                    }
                    // Point: x=0 is left page, x=1 is right page
                    //        y=0 is first OD page, y=1 is second OD page
                    // if x > 1 it is right or second page
                    // if y > 1 it is left or second page

                    if (page.Value.X > 1d || page.Value.Y > 1d)
                    {
                        pages[1].PreviewPage = page.Key;
                        pages[1].SourceDisplayedPage = displayedPages[1];
                        break;
                    }
                    
                }                
            }

            // Chooses which sheet and side drive the simulation: the page that exists, or with two
            // pages, the left page for Left or Top binding and the right page otherwise.
            if (displayedPages[0] == null)
            {
                // this will be especially used for Go through Binding
                // see DevSim page 55, definitions e)
                sheet = displayedPages[1].PreviewDocumentSheet;
                sheetSide = displayedPages[1].SheetSide;
            }
            else if (displayedPages[1] == null)
            {
                // this should be the normal case
                sheet = displayedPages[0].PreviewDocumentSheet;
                sheetSide = displayedPages[0].SheetSide;
            }
            else if ((bindingSetting.BindingPosition == BindingPositionEnum.Left || bindingSetting.BindingPosition == BindingPositionEnum.Top))
            {
                // see page 55ff DevSim, definitions f)
                // NOTE: this case WAS ALSO used for COPY TO Booklet definition a)
                // see DevSim page 65ff, definitions b) 
                // BUT now with a binding mark in OD 055097
                sheet = displayedPages[0].PreviewDocumentSheet;
                sheetSide = displayedPages[0].SheetSide;
            }
            else
            {
                // see DevSim page 55ff, definitions g)
                sheet = displayedPages[1].PreviewDocumentSheet;
                sheetSide = displayedPages[1].SheetSide;
            }

            return pages;
        }
             

  
        /// <summary>
        /// Determines whether the displayed sheet side is folded in the middle
        /// </summary>
        /// <returns></returns>
        private bool DoesContainFoldMiddlePages(DisplayedPage[] displayedPages)
        {
            // Test if the center folded setting is enabled
            IPreviewDocumentSheet sheet = (displayedPages[0] != null ? displayedPages[0].PreviewDocumentSheet : displayedPages[1].PreviewDocumentSheet);
            // Returns true for centre-stapled or folded sides only; a missing fold setting counts
            // as not folded.
            ESheetSide sheetSide = (displayedPages[0] != null ? displayedPages[0].SheetSide : displayedPages[1].SheetSide);

            IPreviewDocumentSheetSide displayedSide = sheetSide == ESheetSide.Front ? sheet.FrontSide : sheet.BackSide;

            FoldSetting foldSetting;
            foldSetting = displayedSide.Settings.GetSetting(SettingNameEnum.FoldSetting) as FoldSetting;

            if ((foldSetting != null) && (foldSetting.FoldMode == EFoldMode.CenterStapled || foldSetting.FoldMode == EFoldMode.TwoFoldIn || foldSetting.FoldMode == EFoldMode.TwoFoldOut))
            {
                return true;
            }

            return false;
        }

        private bool IsInCenterStaplingMode(DisplayedPage[] displayedPages)
        {
            // The setting is read from the first non-null page's sheet only, so the two pages are
            // expected to share it.
            IPreviewDocumentSheet sheet = (displayedPages[0] != null ? displayedPages[0].PreviewDocumentSheet : displayedPages[1].PreviewDocumentSheet);
            
            // Test if the center folded setting is enabled
            CenterStapleFoldSetting setting =
                sheet.Settings.GetSetting(SettingNameEnum.CenterStapleFoldSetting)
                    as CenterStapleFoldSetting;

            return (setting != null && setting.Enabled);
        }

        // Determines whether either displayed page of either sheet side is booklet
        private bool IsInBookletMode(DisplayedPage[] displayedPages)
        {
            bool bBooklet = false;

            // Unlike the other checks, this looks at every entry and skips nulls, so either page
            // can switch booklet mode on.
            for (int i = 0; i < displayedPages.Length; i++)
            {
                BookletSetting bookletSetting = (displayedPages[i] != null ? displayedPages[i].PreviewDocumentSheet.Settings.GetSetting(SettingNameEnum.BookletSetting) as BookletSetting : null);

                if (bookletSetting != null  && bookletSetting.Enabled)
                {
                    bBooklet = true;
                    break;
                }
            }

            return bBooklet;
        }

        // Combined from IsInCenterStaplingMode and IsInBookletMode
        private bool RequiresBinding(DisplayedPage[] displayedPages)
        {
            return (IsInCenterStaplingMode(displayedPages) ||
                    IsInBookletMode(displayedPages));
        }


        /// <summary>
        /// Gets displayed page and sheetside configuration data
        /// </summary>
        /// <param name="displayedPages">displayed pages (front/back side, left/right page)</param>
        /// <param name="displayedInfo">displayed pages/sheetside configuration data</param>
        private void GetDisplayedSheetSideInfo(DisplayedPage[] displayedPages, out DisplayedSheetSideInfo displayedInfo)
        {
            if (displayedPages != null)
            {
                // The sheet and side of the first non-null page are used only on the non-binding
                // path; the binding path chooses its own in GetBookletPages.
                IPreviewDocumentSheet sheet = (displayedPages[0] != null ? displayedPages[0].PreviewDocumentSheet : displayedPages[1].PreviewDocumentSheet);
                ESheetSide sheettSide = (displayedPages[0] != null ? displayedPages[0].SheetSide : displayedPages[1].SheetSide);

                // If the displayed page is booklet and displayed pages are left and right of a sheet side, 
                // then create device simulation view model based on both pages.
                // If the displayed pages are either left or top of a sheet side, simulate only the left or top page.
                // Booklet setting is also applicable under CenterStapleMode, in case of CompleteFolding 
                // has to pass true always.
                
                if (RequiresBinding(displayedPages))
                {
                    // use the grid foldmiddle property (CS/booklet)
                    BookletPage[] bookletPages;
                    ELogicalPageLayout logicalLayout;
                    IPreviewDocumentSheet previewDocumentSheet;
                    ESheetSide sheetSide;

                    bookletPages = GetBookletPages(displayedPages, out logicalLayout, out previewDocumentSheet, out sheetSide);

                    DeviceSimulationViewModel deviceModel = new DeviceSimulationViewModel(previewDocumentSheet,
                                            sheetSide, this._previewScale,
                                            bookletPages, logicalLayout);


                    // Both paths give the same result shape, so callers need not know which
                    // simulation was used.
                    displayedInfo = new DisplayedSheetSideInfo(deviceModel.ViewableSheetSides,
                                                                                        deviceModel.ViewableSheetSideSize);

                }
                else
                {
                    // use original device simulation code
                    DeviceSimulationViewModel deviceModel = new DeviceSimulationViewModel(sheet,
                                                            sheettSide, this._previewScale);

                    displayedInfo = new DisplayedSheetSideInfo(deviceModel.ViewableSheetSides,
                                                                                        deviceModel.ViewableSheetSideSize);

                }
                
               

            }
            else
            {
                //Due to the fact that GetDisplayedSheetSideInfo was made out parameter we need to create
                //new DisplayedSheetSideInfo object with empty values, otherwise outside method will
                //take rest of the code as error.
                displayedInfo = new DisplayedSheetSideInfo();
            }


        }

        private void InvokePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Render Status
        public int RenderStatusInt
        {
            get
            {
                return (int)GetValue(RenderStatusIntProperty);
            }

            set
            {
                SetValue(RenderStatusIntProperty, value);
            }
        }

        public EPreviewRenderStatus RenderStatus
        {
            get
            {
                return (EPreviewRenderStatus)(GetValue(RenderStatusProperty));
            }

            set
            {
                SetValue(RenderStatusProperty, value);
            }
        }

        public static String RenderStatusIntPropertyName = "RenderStatusInt";

        public static readonly DependencyProperty RenderStatusIntProperty;

        public static String RenderStatusPropertyName = "RenderStatus";   
        public static readonly DependencyProperty RenderStatusProperty;

        // Sets up the list of state properties and registers the render status dependency properties.
        static SinglePageView()
        {
            // Names must match the public property names exactly or bound screens will not
            // refresh.
            PropertiesToInvokeChangedEvents = new string[] {ZoomValuePropertyName, ZoomModePropertyName,
                                                            OffsetValuePropertyName, MaxOffsetValuePropertyName,
                                                            RotationModePropertyName};

            // RenderStatusInt exists so an Int32Animation can set it; its change callback passes
            // the value on to RenderStatus.
            RenderStatusIntProperty = DependencyProperty.RegisterAttached(RenderStatusIntPropertyName, typeof(Int32),
            typeof(SinglePageView), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnRenderStatusIntChanged)));

            // Starts at Rendering so the view reports rendering until the Rendered event arrives.
            RenderStatusProperty = DependencyProperty.RegisterAttached(RenderStatusPropertyName, typeof(EPreviewRenderStatus),
                typeof(SinglePageView), new FrameworkPropertyMetadata(EPreviewRenderStatus.Rendering));
        }

        // When the RenderStatusIntProperty is changed, set the corresponding RenderStatusProperty
        // to complete the virtual 'converter' process.
        //
        // In general, this is a common technique that a direct assignment between int-type and enum-type is not possible,
        // although a static cast is possible.
        // So, this 'converter' is defined to translate the INotifyPropertyChanged notion into Dependency Property notion.
        //
        static void OnRenderStatusIntChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            SinglePageView page = depObj as SinglePageView;

            if (page != null)
            {
                // Once Rendered is reached it stays, so a later Rendering event from the viewer
                // does not move the status back.
                if (page.RenderStatus != (EPreviewRenderStatus)args.NewValue &&
                    page.RenderStatus != EPreviewRenderStatus.Rendered)
                {
                    page.RenderStatus = (EPreviewRenderStatus)args.NewValue;

                    if (page.PropertyChanged != null)
                    {
                        page.PropertyChanged(page, new PropertyChangedEventArgs(RenderStatusPropertyName));
                    }            
                }       
            }
        }

        void InitializeRenderStatusEventTrigger()
        {
            EventTrigger beginRenderTrigger = new EventTrigger();
            // The routed events bubble up from an XpsFixedPageViewer inside this view's content,
            // and each one sets RenderStatusInt.
            beginRenderTrigger.RoutedEvent = XpsFixedPageViewer.RenderingEvent;
            beginRenderTrigger.Actions.Add(CreateAnimationAction(EPreviewRenderStatus.Rendering));
            this.Triggers.Add(beginRenderTrigger);

            EventTrigger endRenderTrigger = new EventTrigger();
            endRenderTrigger.RoutedEvent = XpsFixedPageViewer.RenderedEvent;
            endRenderTrigger.Actions.Add(CreateAnimationAction(EPreviewRenderStatus.Rendered));
            this.Triggers.Add(endRenderTrigger);
        }

        private TriggerAction CreateAnimationAction(EPreviewRenderStatus toVal)
        {
            // Animates the RenderStatusIntProperty
            Int32Animation animation = new Int32Animation();
            // A zero-length animation acts as an immediate set that triggers can fire from routed
            // events.
            animation.Duration = new Duration(new TimeSpan(0));
            animation.To = (int)toVal;
            Storyboard.SetTargetProperty(animation, new PropertyPath(SinglePageView.RenderStatusIntProperty));

            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);

            // Start the animation.
            return new BeginStoryboard() { Storyboard = storyboard };   

        }
        #endregion

        #region IPreviewDocumentView implementation
        public Size GetViewportSize()
        {
            return ViewAreaSize;
        }

        public Size GetResultingViewportSize(Size viewport, ERotationType rotateMode,
                                             double zoomValue,
                                             out bool withVerticalScrollbar, out bool withHorizontalScrollbar)
        {
            withVerticalScrollbar = false;
            withHorizontalScrollbar = false;

            // When no content manager exists, the viewport is returned unchanged and no scrollbars
            // are shown.
            if (_contentManager != null)
            {
                return _contentManager.GetResultingViewportSize(viewport, rotateMode, zoomValue,
                                                                      out withVerticalScrollbar, out withHorizontalScrollbar);

            }
            else
            {
                return GetViewportSize();
            }
        }
        public void GetContentSize(double scale, ERotationType rotateMode, out Size contentSize, out Point centerLocation)
        {
            if (_contentManager != null)
            {
                _contentManager.GetContentSize(scale, rotateMode, out contentSize, out centerLocation);
            }
            else
            {
                contentSize = new Size(0, 0);
                centerLocation = new Point();
            }
        }

        public double GetFitToPageScale(Size viewport, ERotationType rotateMode)
        {
            if (_contentManager != null)
            {
                return _contentManager.GetFitToPageScale(viewport, rotateMode);
            }

            // Without a content manager, a scale of 1 leaves the zoom at 100%.
            return 1.0;
        }

        public double GetFitToWidthScale(Size viewport, ERotationType rotateMode)
        {
            if (_contentManager != null)
            {
                return _contentManager.GetFitToWidthScale(viewport, rotateMode);
            }

            return 1.0;
        }

        public double GetFitToHeightScale(Size viewport, ERotationType rotateMode)
        {
            if (_contentManager != null)
            {
                return _contentManager.GetFitToHeightScale(viewport, rotateMode);
            }

            return 1.0;
        }

        public Point GetEquivalentContentSizePointAfterZoomChange(Point contentSizePoint, ERotationType rotateMode,
                                                                        double currentZoomValue, double newZoomValue)
        {
            if (_contentManager != null)
            {
                return _contentManager.GetEquivalentContentSizePointAfterZoomChange(contentSizePoint, rotateMode, currentZoomValue, newZoomValue);
            }

            // Without a content manager, the point falls back to the origin.
            return new Point();
        }

        #endregion

        #region Private Fields
        private const double rcnt = 1.000; // the Paper Renderer sometimes expands view slightly.

        PreviewScale _previewScale;

        /// <summary>
        /// Unit is inches, unlike the millimetre constants passed to the content manager beside it.
        /// </summary>
        private Size _sheetSideSize = new Size(); // IN INCHES.         

        // Model housing state information for the Device Simulation Document
        private IPreviewDisplayStateModel _stateModel;

        private IPreviewDisplayContentManager _contentManager;

        private SimulationInfoCollection _viewableSheetSides;

        private Size _viewAreaSize = new Size();
        #endregion
    }
}
