/*
 * Shows one rasterized fixed page in RenderGrid and reports progress through a read-only Status
 * property and the Rendering and Rendered routed events. A change to the reader delegate, the page
 * or the caller kind calls Render, and so does a scale change that passes the resolution-bucket
 * test. Render copies the inputs into a RenderRequest and rasterizes on a new BackgroundWorker.
 * Only the most recently started worker's FrameworkElement result replaces the grid's content,
 * through the UI dispatcher. The static UseEmperorRasterizer flag picks the rasterizer class and
 * the resolution table used to compare scales.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using WELTAREL.XpsDocument;
using WELTAREL.Rasterizer.Rasterizers;
using Imaging;


namespace WELTAREL.Rasterizer
{
	/// <summary>
	/// XpsFixedPageViewer.xaml の相互作用ロジック
	/// </summary>
	public partial class XpsFixedPageViewer : UserControl
	{
		static public readonly DependencyProperty GetXpsReaderDelegateProperty = DependencyProperty.Register(StringTable.GetXpsReaderDelegatePropertyName(), typeof(GetXpsPackageReaderDelegate), typeof(XpsFixedPageViewer), new FrameworkPropertyMetadata(GetXpsPackageReaderPropertyChanged));
		static public readonly DependencyProperty ScaleProperty = DependencyProperty.Register(StringTable.ScalePropertyName(), typeof(double), typeof(XpsFixedPageViewer), new FrameworkPropertyMetadata((double)0, ScalePropertyChanged));
		static public readonly DependencyProperty PageProperty = DependencyProperty.Register(StringTable.ResourceText03(), typeof(IFixedPageSpecifier), typeof(XpsFixedPageViewer), new FrameworkPropertyMetadata(FixedPagePropertyChanged));
		/// <summary>
		/// Registered read-only, so only the private Status setter can write it, through this key.
		/// </summary>
		static public readonly DependencyPropertyKey StatusProperty = DependencyProperty.RegisterReadOnly(StringTable.ResourceText04(), typeof(RenderingStatus), typeof(XpsFixedPageViewer), new PropertyMetadata(RenderingStatus.Empty));
		static public readonly DependencyProperty FixedPageViewerCallerProperty = DependencyProperty.Register(StringTable.ResourceText05(), typeof(FixedPageViewerCallerEnum), typeof(XpsFixedPageViewer), new FrameworkPropertyMetadata(FixedPageViewerCallerEnum.None, FixedPageViewerCallerPropertyChanged));
		static public readonly RoutedEvent RenderedEvent = EventManager.RegisterRoutedEvent(StringTable.ResourceText06(), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(XpsFixedPageViewer));
		static public readonly RoutedEvent RenderingEvent = EventManager.RegisterRoutedEvent(StringTable.ResourceText07(), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(XpsFixedPageViewer));

		/// <summary>
		/// When true, EmperorRasterizer and ConvertScaleToResolution are used; when false,
		/// RtbRasterizer and ConvertScaleToPrecisionResolution.
		/// </summary>
		static bool UseEmperorRasterizer = true;

		// XPSビューワ用のダミー解像度(Scale 0.38457897～0.45489203) bug #7640
		private double? dummyScale = null;

		/// <summary>
		/// The only worker whose result may be shown; completions from any other worker are
		/// ignored, and null means no render is wanted.
		/// </summary>
		private BackgroundWorker currentWorker = null;
		
		public XpsFixedPageViewer()
		{
			InitializeComponent();
		}

		public GetXpsPackageReaderDelegate GetXpsReaderDelegate
		{
			get { return (GetXpsPackageReaderDelegate)GetValue(GetXpsReaderDelegateProperty); }
			set { SetValue(GetXpsReaderDelegateProperty, value); }
		}

		public IFixedPageSpecifier Page
		{
			get { return (IFixedPageSpecifier)GetValue(PageProperty); }
			set { SetValue(PageProperty, value); }
		}
		
		public double Scale
		{
			get { return (double)GetValue(ScaleProperty); }
			set { SetValue(ScaleProperty, value); }
		}

		public bool ForceColor { get; set; }
		
		public FixedPageViewerCallerEnum FixedPageViewerCaller
		{
			get { return (FixedPageViewerCallerEnum)GetValue(FixedPageViewerCallerProperty); }
			set { SetValue(FixedPageViewerCallerProperty, value); }
		}
		
		public RenderingStatus Status
		{
			get { return (RenderingStatus)GetValue(StatusProperty.DependencyProperty); }
			private set
			{
				SetValue(StatusProperty, value);

				RoutedEventArgs e;

				// Rendered fires both after a finished render and when the viewer is emptied, and
				// every other status raises Rendering. An event is raised on each set, even if the
				// value is unchanged.
				if( value == RenderingStatus.Rendered || value == RenderingStatus.Empty )
				{
					e = new RoutedEventArgs(RenderedEvent, this);
				}
				else
				{
					e = new RoutedEventArgs(RenderingEvent, this);
				}

				RaiseEvent(e);
			}
		}
		
		private static void GetXpsPackageReaderPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			XpsFixedPageViewer pagevieweer = (XpsFixedPageViewer)sender;
			pagevieweer.Render();
			
		}
		
		private static void FixedPagePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			XpsFixedPageViewer pagevieweer = (XpsFixedPageViewer)sender;

			pagevieweer.Render();
		}
		
		/// <summary>
		/// Holds copies of the property values taken on the calling thread; the worker reads its
		/// inputs from this copy rather than from the control.
		/// </summary>
		struct RenderRequest
		{
			public GetXpsPackageReaderDelegate GetXpsReaderDelegate;
			public IFixedPageSpecifier Page;
			public Dispatcher Dispatcher;
			public double Scale;
			public FixedPageViewerCallerEnum FixedPageViewerCaller;
		}
		
		private static void ScalePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			XpsFixedPageViewer viewer = (XpsFixedPageViewer)sender;

			// Scale変更判定を行っていないために発生していたXPSビューワの滑らかでないスクロールを修正 bug #7640
			if (!viewer.dummyScale.HasValue || !IsScaleChanged(viewer.dummyScale.Value, (double)e.NewValue))
			{
				// IsScaleChanged returns true when both scales fall in the same resolution bucket.
				// So this branch runs on the first scale change, or when the new bucket differs
				// from the last rendered one. For example, 1.0 to 1.2 (96 and 115 dpi, both 300 in
				// the default table) renders only if no scale was recorded yet.
				viewer.Render();
				viewer.dummyScale = (double)e.NewValue;
			}
		}
		
		private static void FixedPageViewerCallerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			XpsFixedPageViewer pagevieweer = (XpsFixedPageViewer)sender;
			pagevieweer.Render();
		}
		
		/// <summary>
		/// Rendering events.
		/// </summary>
		public event RoutedEventHandler Rendering
		{
			add { AddHandler(RenderingEvent, value); }
			remove { RemoveHandler(RenderingEvent, value); }
		}

		/// <summary>
		/// Rendered events.
		/// </summary>
		public event RoutedEventHandler Rendered
		{
			add { AddHandler(RenderedEvent, value); }
			remove { RemoveHandler(RenderedEvent, value); }
		}

		private static ushort ConvertScaleToResolution(double scale)
		{
			// Convert.ToUInt16 rounds scale * 96 to the nearest integer and throws
			// OverflowException when that falls outside 0 to 65535.
			var resolution = Convert.ToUInt16(scale * 96);

			// There are three buckets: up to 75 dpi gives 75, up to 150 gives 300, and anything
			// higher gives 600; scale 1.0 is 96 dpi and maps to 300.
			if (resolution <= 75) return 75;
			if (resolution <= 150) return 300;

			return 600;
		}

		private static ushort ConvertScaleToPrecisionResolution(double scale)
		{
			var resolution = Convert.ToUInt16(scale * 96);

			// Rounds up to the next of 37, 75, 150, 300, 600 or 1200 and keeps 0 as 0; scale 1.0
			// (96) gives 150, and scale 0.3 (29) gives 37.
			if (resolution == 0)
				resolution = 0;
			else if (resolution <= 37)
				resolution = 37;
			else if (resolution <= 75)
				resolution = 75;
			else if (resolution <= 150)
				resolution = 150;
			else if (resolution <= 300)
				resolution = 300;
			else if (resolution <= 600)
				resolution = 600;
			else
				resolution = 1200;

			return resolution;
		}

		private static bool IsScaleChanged(double left, double right)
		{
			if (UseEmperorRasterizer)
				return ConvertScaleToResolution(left) == ConvertScaleToResolution(right);

			return ConvertScaleToPrecisionResolution(left) == ConvertScaleToPrecisionResolution(right);
		}

		// キャッシュされた高精度の解釈画像が使用されないことに対応
		private void Render()
		{
			// With no reader delegate, no page or no positive scale, nothing is rasterized: the
			// pending worker is dropped and Status becomes Empty.
			if (GetXpsReaderDelegate != null && Page != null && Scale > 0)
			{
				// Setting Status raises Rendering before the worker starts.
				Status = RenderingStatus.Rendering;
				
				BackgroundWorker bgnd = new BackgroundWorker();
				currentWorker = bgnd;
				bgnd.DoWork += new DoWorkEventHandler(bgnd_DoWork);
				bgnd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgnd_RunWorkerCompleted);

				RenderRequest argu = new RenderRequest();
				argu.GetXpsReaderDelegate = this.GetXpsReaderDelegate;
				argu.Page = this.Page;
				argu.Scale = this.Scale;
				argu.Dispatcher = this.Dispatcher;
				argu.FixedPageViewerCaller = this.FixedPageViewerCaller;

				// Each call starts its own worker, so overlapping renders can finish in any order;
				// only the most recently started one is shown.
				bgnd.RunWorkerAsync(argu);
			}
			else
			{
				currentWorker = null;
				Status = RenderingStatus.Empty;
			}
		}
		
		void bgnd_DoWork( object sender, DoWorkEventArgs e )
		{
			RenderRequest argu = (RenderRequest)e.Argument;
			IFixedPageRasterizer fp;
		
			// Runs on a worker thread; the rasterizer gets the UI Dispatcher captured in the
			// request, and whatever Rasterize returns becomes e.Result.
			if (UseEmperorRasterizer)
			{
				fp = new EmperorRasterizer( argu.GetXpsReaderDelegate, argu.Page, argu.Dispatcher, this.ForceColor );
			}
			else
			{
				fp = new RtbRasterizer( argu.GetXpsReaderDelegate, argu.Page, argu.Dispatcher );
			}
			e.Result = fp.Rasterize( argu.Scale, argu.FixedPageViewerCaller );
		}
		void bgnd_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			// Drops completions from workers that a later Render call has replaced.
			if (sender != currentWorker)
				return;

			if (e.Error == null)
			{
				// A result that is not a FrameworkElement, null included, starts a new render
				// instead of changing the grid.
				if (e.Result is FrameworkElement)
				{
					var element = ((FrameworkElement)e.Result);
					
					// The grid change and the Status update are queued on the control's
					// dispatcher.
					this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
					                            new ThreadStart(
						() =>
						{
							RenderGrid.Children.Clear();
							RenderGrid.Children.Add(element);
							Status = RenderingStatus.Rendered;
						}
					)
					                           );
				}
				else
					Render();
			}
			else
			{
				// An OutOfMemoryException starts a new render; any other error leaves the grid and
				// Status as they are.
				if (e.Error is System.OutOfMemoryException)
				{
					Render();	// リトライ
				}
			}
			
		}
		
		public enum RenderingStatus
		{
			Empty,
			Rendering,
			Rendered,
		}
	}
}
