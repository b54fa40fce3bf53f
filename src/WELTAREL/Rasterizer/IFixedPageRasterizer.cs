/*
 * Contract for turning a page into a WPF FrameworkElement at a given scale, told which caller
 * asks.
 */
using System.Windows;

namespace WELTAREL.Rasterizer
{
    public interface IFixedPageRasterizer
    {
        #region Methods

        FrameworkElement Rasterize(double scale, FixedPageViewerCallerEnum caller);
        
        #endregion
    }
}
