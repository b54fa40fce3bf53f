/*
 * Extends the WPF Slider in three ways. It forwards a collection of major tick values to a tick
 * bar found by name in its template. While the thumb is dragged, it rewrites the slider's built-in
 * ToolTip with a formatted zoom value, after the base class has updated that ToolTip, and reaches
 * it through reflection. It also exposes the zoom to UI Automation through its own peer, keeping
 * the last created peer so that changes to AutomationValue can be stored in it and announced to
 * listening clients.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// 修改Slider对话框，<br/>
    /// 为了给对话框添加MajorTicks(比当初的对话框珮pperMajor/MinorTicks) <br/> 还为了鱼缸Slider_ThumbDragDelta事件发生时刷新出显示Thumb出的ToolTip对话框。 <br/><br/>
    /// 在对话框中的两个主要功能： <br/>
    /// 1、标记所有大滴滴 <br/> 
    /// 2、刷新出显示Thumb出的ToolTip对话框。 
    /// </summary>
    public class ZoomSlider : Slider
    {
        private const string MAJOR_TICKS = "MajorTicks";

        #region dependency property MajorTicks and Xaml automation
        /// <summary>
        /// Values reach the tick bar only through this callback, that is, only when the property
        /// changes.
        /// </summary>
        public static DependencyProperty MajorTicksProperty =
            DependencyProperty.Register(MAJOR_TICKS, typeof(System.Collections.ObjectModel.Collection<double>), typeof(ZoomSlider),
            new PropertyMetadata(OnMajorTickPropertyChanged));

        /// <summary>
        /// 当发生变化时调用的委托方法OnMajorTickPropertyChanged
        /// </summary>
        /// <param name="d">所有变化的依赖property的依赖对象</param>
        /// <param name="e">EventArgs传递事件信息的实例</param>
        private static void OnMajorTickPropertyChanged(object d, DependencyPropertyChangedEventArgs e)
        {
            ZoomSlider slider = d as ZoomSlider;
            if (slider != null)
            {
                // The same collection instance is handed over, not a copy; if the template has no
                // element of that name and type, nothing is forwarded.
                ZoomSliderTickBar ZoomSliderTickBar = slider.Template.FindName("PART_ZoomSliderTickBar", slider) as ZoomSliderTickBar;

                if (ZoomSliderTickBar != null)
                {
                    ZoomSliderTickBar.MajorTicks = slider.MajorTicks;
                }
            }
        }

        /// <summary>
        /// 大打鉴能力
        /// </summary>
        public System.Collections.ObjectModel.Collection<double> MajorTicks
        {
            get
            {
                return (System.Collections.ObjectModel.Collection<double>)GetValue(ZoomSlider.MajorTicksProperty);
            }

            set
            {
                SetValue(ZoomSlider.MajorTicksProperty, value);
            }
        }
        #endregion End - dependency property MajorTicks

        #region Inner logic for showing ToolTip on thumb
        /// <summary>
        /// Plain field behind a CLR property, so the format is set directly rather than through a
        /// binding. It is used with string.Format, so a format such as "{0}%" receives the
        /// converted value as argument 0.
        /// </summary>
        private string _autoToolTipFormat;
        private ToolTip _toolTip;
        /// <summary>
        /// 返回OnThumbDragStarted and OnThumbDragDelta 的事件。是否显示ToolTip的取决于AutoToolTipFormat的是否已经被设成有效值。
        /// 若已经被设成有效值，自动初始化ToolTip被部分启動。
        /// </summary>
        public string AutoToolTipFormat
        {
            get { return _autoToolTipFormat; }
            set 
            { 
                _autoToolTipFormat = value;

            }
        }

        /// <summary>
        /// 发生OnThumbDragStarted事件是调用的事件处理程序
        /// </summary>
        /// <param name="e">事件信息<see cref="System.Windows.Controls.Primitives.DragStartedEventArgs"/></param>
        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            // The base call runs first, so the Slider's own ToolTip already exists and holds the
            // base text, which ActivateToolTip then replaces.
            base.OnThumbDragStarted(e);
            ActivateToolTip();
        }

        /// <summary>
        /// 发生OnThumbDragDelta事件是调用的事件处理程序
        /// </summary>
        /// <param name="e">事件信息<see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/></param>
        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);
            ActivateToolTip();
        }

        /// <summary>
        /// 激活/刷新出展示Thumb.目前的依rgumentto thumb-tip。Activates or refreshes the thumb-topic detail of toolTip Display.
        /// Use Log Converter to display 的名义值。
        /// </summary>
        private void ActivateToolTip()
        {
            // Nothing happens without a format or before the base Slider has created its ToolTip,
            // which leaves the base text in place.
            if (DefaultToolTip != null &&
                !string.IsNullOrEmpty(AutoToolTipFormat))
            {
                WELTAREL.PreviewAreaControlLib.Data.ZoomLogConverter logconverter = new PreviewAreaControlLib.Data.ZoomLogConverter();
                // Convert Exponent to Normal Number and also remove Point.
                double value = (uint)logconverter.ConvertBack(Value, null, null, null) / 10.0;
                DefaultToolTip.Content = string.Format(AutoToolTipFormat, value);
            }
        }

        /// <summary>
        /// Gets the slider's default ToolTip through reflection,
        /// since Slider exposes no reference to it.
        /// </summary>
        /// <returns>
        /// Default ToolTip for Slider.If no exist,return null.
        /// </returns>
        ToolTip DefaultToolTip
        {
            get 
            {
                // Cached only once found; while the base field is still null, each call repeats
                // the reflection lookup.
                if (_toolTip == null)
                {
                    // Reads Slider's non-public _autoToolTip instance field.
                    FieldInfo fi = typeof(Slider).GetField("_autoToolTip", BindingFlags.Instance | BindingFlags.NonPublic);
                    _toolTip = fi.GetValue(this) as ToolTip;
                }
                return _toolTip;
            }
        }
        #endregion End - Inner logic for toolTip showing on thumb

        #region Zoom Access

        /// <summary>
        /// 覆盖访问。
        /// 返回供UI自动化的特定类型的AutomationPeer的特定的<see cref="ZoomSliderAutomationPeer" />实例。
        /// </summary>
        /// <returns>AutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Only the latest peer is remembered, and OnAutomationValueChanged updates and
            // notifies through it.
            _lastZoomSliderAutomationPeer = new ZoomSliderAutomationPeer(this);
            return _lastZoomSliderAutomationPeer;
        }
        /// <summary>
        /// Null until automation first requests a peer; while it is null, AutomationValue changes
        /// reach no client.
        /// </summary>
        private ZoomSliderAutomationPeer _lastZoomSliderAutomationPeer;

        /// <summary>
        /// AutomationID的附加属性（自动化ID的修改）。
        /// </summary>
        public static readonly DependencyProperty AutomationValueProperty =
            DependencyProperty.RegisterAttached(
            "AutomationValue",
            typeof(string),
            typeof(ZoomSlider),
            new FrameworkPropertyMetadata("100",
                FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback(OnAutomationValueChanged)
             )
        );

        /// <summary>
        /// 获取和设置AutomationValue的属性。见<see cref="AutomationValueProperty">是附加值除了自动化值。</see>
        /// </summary>
        public string AutomationValue
        {
            get
            {
                return (string)GetValue(AutomationValueProperty);
            }
            set
            {
                SetValue(AutomationValueProperty, value);
            }
        }

        #region private static void OnAutomationValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        /// <summary>
        /// Called when [automation 价值改变了。this method will run RaisePropertyChangedEvent 
        /// for providing the automation Accessibility.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">当发生这一事件. <see cref="System.Windows.DependencyPropertyChangedEventArgs" />AutomationValue的实例对象d.</param>
        private static void OnAutomationValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomSlider zoomSlider = (ZoomSlider)d;

            // Skips the update when no automation client listens for property changes, so the
            // peer's ZoomValue can lag behind AutomationValue until a client does listen.
            if (null != zoomSlider._lastZoomSliderAutomationPeer &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                // The old value comes from the peer rather than e.OldValue, so the event reports
                // what clients last saw; the first change after the peer is created reports null
                // as the old value.
                string oldValue = zoomSlider._lastZoomSliderAutomationPeer.ZoomValue;
                string newValue = e.NewValue.ToString();

                zoomSlider._lastZoomSliderAutomationPeer.ZoomValue = newValue;

                zoomSlider._lastZoomSliderAutomationPeer.RaisePropertyChangedEvent(
                    ValuePatternIdentifiers.ValueProperty,
                    oldValue,
                    newValue);
            }
        }
        #endregion private static void OnAutomationValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)

        #region class ZoomSliderAutomationPeer
        /// <summary>
        /// ZoomSlider的UI自动化对象，以Value模式提供当前的缩放值。
        /// </summary>
        public class ZoomSliderAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
        {
            private string _zoomValue;

            public ZoomSliderAutomationPeer(Slider slider)
                : base(slider)
            {
            }

            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Slider;
            }

            /// <summary>
            /// Answers the Value pattern with the peer itself, so clients read ZoomValue through
            /// IValueProvider.
            /// </summary>
            public override object GetPattern(PatternInterface patternInterface)
            {
                if (patternInterface == PatternInterface.Value)
                {
                    return this;
                }
                return base.GetPattern(patternInterface);
            }

            public bool IsReadOnly
            {
                // Read-only exactly when the slider is disabled.
                get { return !IsEnabled(); }
            }

            public void SetValue(string value)
            {
            }

            public string Value
            {
                // Null until AutomationValue first changes while a peer exists and a client
                // listens; the default of "100" is never copied in.
                get { return ZoomValue; }
            }

            public string ZoomValue
            {
                get { return _zoomValue; }
                set { _zoomValue = value; }
            }
        }
        #endregion class ZoomSliderAutomationPeer
        #endregion // Automation Access
    }
}
