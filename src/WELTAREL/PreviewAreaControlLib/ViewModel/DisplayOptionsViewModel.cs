/*
 * View model behind the zoom and rotation controls of the preview area, wrapping a zoom model, a
 * rotation model and a tooltip-state model. ZoomIn, ZoomOut and the rotate commands forward
 * straight to their model. The jump commands (actual size, fit page, fit width or height, minimum,
 * maximum) zoom, mark their state as visited in the tooltip model, and raise a change
 * notification. Zoom properties read through to the zoom model on every get. One zoom-model
 * property change is relayed as five notifications of this view model.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Input;
using WELTAREL.PreviewAreaControlLib.Command;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PrintPreview.Localization;
using IToolTipStateModel = WELTAREL.PreviewAreaControlLib.Model.IToolTipStateModel;
using Localization;

#endregion

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    public class DisplayOptionsViewModel : BaseViewModel
    {
        

        #region Constants

        /// <summary>
        /// Property names exposed as constants for callers. The notifications raised in this class
        /// use resource strings instead of these constants.
        /// </summary>
        public const string ZoomValuePropertyName = "ZoomValue";
        public const string ZoomValueFitPagePropertyName = "ZoomValueFitPage";
        public const string ZoomValueFitWidthOrHeightPropertyName = "ZoomValueFitWidthOrHeight";
        public const string ZoomTypeFitWidthOrHeightPropertyName = "ZoomTypeFitWidthOrHeight";
        public const string PredefinedZoomValuesPropertyName = "PredefinedZoomValues";

        #endregion

        /// <summary>
        /// These Visited flags read straight through to the tooltip-state model; the matching jump
        /// commands set them to true.
        /// </summary>
        public bool ZoomActualSizeStateVisited
        {
            get { return ttsm.ZoomActualStateVisited; }
        }

        public bool ZoomFitToPageStateVisited
        {
            get { return ttsm.ZoomFitPageStateVisited; }
        }

        public bool ZoomFitToWidthOrHeightStateVisited
        {
            get { return ttsm.ZoomFitWidthOrHeightStateVisited; }
        }

        public bool ZoomMinimumStateVisited
        {
            get { return ttsm.ZoomMinimumStateVisited; }
        }

        public bool ZoomMaximumStateVisited
        {
            get { return ttsm.ZoomMaximumStateVisited; }
        }

        #region Properties(Command)

        public ICommand ZoomIn { get; private set; }

        public ICommand ZoomOut { get; private set; }

        public ICommand ZoomActualSize { get; private set; }

        public ICommand ZoomFitToPage { get; private set; }

        public ICommand ZoomFitToWidthOrHeight { get; private set; }

        public ICommand ZoomMinimum { get; private set; }

        public ICommand ZoomMaximum { get; private set; }

        public ICommand RotateClockWise { get; private set; }

        public ICommand RotateCounterClockWise { get; private set; }

        #endregion

        /// <summary>
        /// Subscribing to the zoom model's PropertyChanged means that model holds a reference to
        /// this view model for as long as the subscription lasts.
        /// </summary>
        public DisplayOptionsViewModel(IZoom zoomModel, IRotation rotationModel, IToolTipStateModel toolTipStateModel)
        {
            this.zm = zoomModel;
            zm.PropertyChanged += zmPropertyChanged;

            this.rm = rotationModel;

            this.ttsm = toolTipStateModel;

            ZoomIn =
                new PreviewAreaCommand(
                    param =>
                    {
                        this.zoomIn();
                    });

            ZoomOut =
                new PreviewAreaCommand(
                    param =>
                    {
                        this.zoomOut();
                    }
                    );

            // Zooms to ZoomValueActualSize (1000), then records the visit and notifies. The other
            // jump commands follow the same three steps in the same order.
            ZoomActualSize =
                new PreviewAreaCommand(
                    param =>
                    {
                        zm.ZoomTo(ZoomValueActualSize);
                        ttsm.ZoomActualStateVisited = true;
                        this.OnPropertyChanged(AppResources.StringResources.у());
                    }
                    );

            ZoomFitToPage =
                new PreviewAreaCommand(
                    param =>
                    {
                        zm.ZoomTo(zm.FitPageZoom);
                        ttsm.ZoomFitPageStateVisited = true;
                        this.OnPropertyChanged(AppResources.StringResources.т());
                    }
                    );

            // Picks whichever fit is not already the fit-page value: when FitPageZoom equals
            // FitWidthZoom it zooms to FitHeightZoom, otherwise to FitWidthZoom. For example, fit
            // page 800, fit width 800 and fit height 1200 zooms to 1200.
            ZoomFitToWidthOrHeight =
                new PreviewAreaCommand(
                    param =>
                    {
                        if (zm.FitPageZoom == zm.FitWidthZoom)
                        {
                            // fit height
                            zm.ZoomTo(zm.FitHeightZoom);
                        }
                        else
                        {
                            // fit width
                            zm.ZoomTo(zm.FitWidthZoom);
                        }
                        ttsm.ZoomFitWidthOrHeightStateVisited = true;
                        this.OnPropertyChanged(AppResources.StringResources.с());
                    }
                    );

            ZoomMinimum =
                new PreviewAreaCommand(
                    param =>
                    {
                        zm.ZoomTo(ZoomValueMin);
                        ttsm.ZoomMinimumStateVisited = true;
                        this.OnPropertyChanged(AppResources.StringResources.р());
                    }
                    );

            ZoomMaximum =
                new PreviewAreaCommand(
                    param =>
                    {
                        zm.ZoomTo(ZoomValueMax);
                        ttsm.ZoomMaximumStateVisited = true;
                        this.OnPropertyChanged(AppResources.StringResources.п());
                    }
                    );

            RotateClockWise =
                new PreviewAreaCommand(
                    param =>
                    {
                        this.rotateClockWise();
                    }
                    );

            RotateCounterClockWise =
                new PreviewAreaCommand(
                    param =>
                    {
                        this.rotateCounterClockWise();
                    }
                    );
        }

        #region Event Handling

        /// <summary>
        /// Acts only when the changed name equals one resource string. It then re-raises that name
        /// plus four others, so bindings on those properties re-read the model.
        /// </summary>
        private void zmPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != null && e.PropertyName == AppResources.StringResources.ф())
            {
                this.OnPropertyChanged(AppResources.StringResources.ф());
                this.OnPropertyChanged(AppResources.StringResources.ч());
                this.OnPropertyChanged(AppResources.StringResources.ц());
                this.OnPropertyChanged(AppResources.StringResources.bms());
                this.OnPropertyChanged(AppResources.StringResources.ш());
            }
        }

       
        #endregion

        private void zoomIn()
        {
            zm.ZoomIn();
        }

        private void zoomOut()
        {
            zm.ZoomOut();
        }

        private void rotateClockWise()
        {
            rm.RotateRight();
        }

        private void rotateCounterClockWise()
        {
            rm.RotateLeft();
        }

        #region Fields

        private IZoom zm;
        private IRotation rm;
        private IToolTipStateModel ttsm;
        /// <summary>
        /// Value reported through ZoomDelta. ZoomIn and ZoomOut do not use it; they call the
        /// model's own ZoomIn and ZoomOut.
        /// </summary>
        private const uint zoomDelta = 10;

        #endregion

        #region Properties(Model)

        #region Zoom

        public uint ZoomValueMin
        {
            get { return zm.ZoomValueMin; }
        }

        public uint ZoomValueMax
        {
            get { return zm.ZoomValueMax; }
        }

        public uint ZoomDelta
        {
            get { return zoomDelta; }
        }

        /// <summary>
        /// Zoom value of the model.
        /// </summary>
        public uint ZoomValue
        {
            get { return zm.ZoomValue; }
            set { zm.ZoomValue = value; }
        }

        /// <summary>
        /// Only this getter checks zm for null; the other zoom getters read zm directly.
        /// </summary>
        public bool ZoomValueExist
        {
            get { return zm != null; }
        }

        /// <summary>
        /// Localized text looked up on each get; setting it always throws NotSupportedException.
        /// </summary>
        public string PercentString
        {
            get { return LocalizationData.Query(AppResources.StringResources.щ()); }
            set { throw new NotSupportedException(); }
        }

        public uint ZoomValueFitPage
        {
            get { return zm.FitPageZoom; }
        }

        /// <summary>
        /// Fixed at 100*10 = 1000 in the zoom model's units, whatever the page size.
        /// </summary>
        public uint ZoomValueActualSize
        {
            get { return 100*10; }
        }

        /// <summary>
        /// Returns FitHeightZoom when it differs from FitPageZoom, otherwise FitWidthZoom. For
        /// example, fit page 800, fit height 800 and fit width 1000 returns 1000.
        /// </summary>
        public uint ZoomValueFitWidthOrHeight
        {
            get
            {
                if (zm.FitHeightZoom != zm.FitPageZoom)
                {
                    // fit height is shown
                    return zm.FitHeightZoom;
                }
                else
                {
                    // fit width is shown
                    return zm.FitWidthZoom;
                }
            }
        }

        /// <summary>
        /// the type of value in ZoomValueFitWidthOrHeight
        /// </summary>
        public ZoomValueType ZoomTypeFitWidthOrHeight
        {
            // Uses the same test as ZoomValueFitWidthOrHeight, so the type returned always names
            // the value that property returns.
            get
            {
                if (zm.FitHeightZoom != zm.FitPageZoom)
                {
                    // fit height is shown
                    return ZoomValueType.FitHeight;
                }
                else
                {
                    // fit width is shown
                    return ZoomValueType.FitWidth;
                }
            }
        }

        #endregion

        #endregion
    }
}
