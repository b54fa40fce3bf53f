/*
 * Clips a FrameworkElement to its top half, its bottom half, nothing or everything, as chosen by
 * an attached ClipState property. Setting the property applies a RectangleGeometry clip at once.
 * It also hooks Loaded and SizeChanged so the rectangle is rebuilt from the element's current
 * ActualWidth and ActualHeight whenever layout changes.
 */
using System.Windows;
using System.Windows.Media;
using Imaging;


namespace WELTAREL.Rasterizer
{
	public class HalfClip
	{
		public enum ClipState
		{
			None,
			TopHalf,
			BottomHalf,
			All
		}
		
		/// <summary>
		/// Defaults to None, so an element that never sets the property has no clip; each change
		/// runs HalfClipPropertyChanged.
		/// </summary>
		public static readonly DependencyProperty HalfClipProperty =
				DependencyProperty.RegisterAttached(
				StringTable.ResourceText01(),
				typeof(ClipState),
				typeof(HalfClip),
				new PropertyMetadata(ClipState.None, HalfClipPropertyChanged));
		
		public static ClipState GetHalfClip(DependencyObject depObj)
		{
			return (ClipState)depObj.GetValue(HalfClipProperty);
		}

		public static void SetHalfClip(DependencyObject depObj, ClipState halfClip)
		{
			depObj.SetValue(HalfClipProperty, halfClip);
		}
		
		private static void HalfClipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as FrameworkElement;
			if (element != null)
			{
				// The clip is applied now and again on Loaded and SizeChanged, because
				// ActualHeight can still be 0 before layout and the half rectangle would then be
				// empty.
				SetClip(element);
				element.Loaded += SetClip;
				element.SizeChanged += SetClip;
			}
		}
		
		// Clip Geometry
		// http://msdn.microsoft.com/ja-jp/library/hh640629
		private static void SetClip(FrameworkElement element)
		{
			var halfClip = GetHalfClip(element);
			
			switch (halfClip)
			{
				case ClipState.None:
					element.Clip = null;
					break;
				case ClipState.TopHalf:
					// For a 100 by 200 element this gives Rect(0, 0, 100, 100), and BottomHalf
					// below gives Rect(0, 100, 100, 100).
					element.Clip = new RectangleGeometry()
					{
						Rect = new Rect(
							0,
							0,
							element.ActualWidth,
							element.ActualHeight / 2
						)
					};
					break;
				case ClipState.BottomHalf:
					element.Clip = new RectangleGeometry()
					{
						Rect = new Rect(
							0,
							element.ActualHeight / 2,
							element.ActualWidth,
							element.ActualHeight/2
						)
					};
					break;
				case ClipState.All:
					// A zero-size rectangle hides the whole element.
					element.Clip = new RectangleGeometry()
					{
						Rect = new Rect(
							0,
							0,
							0,
							0
						)
					};
					break;
			}
		}
		
		private static void SetClip(object sender, SizeChangedEventArgs e)
		{
			SetClip(sender as FrameworkElement);
		}

		private static void SetClip(object sender, RoutedEventArgs e)
		{
			SetClip(sender as FrameworkElement);
		}
	}
}
