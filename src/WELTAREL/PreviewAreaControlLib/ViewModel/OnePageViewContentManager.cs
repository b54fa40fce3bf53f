using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.Data;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    /// <summary>
    /// This class handles content size calculations and viewport change calcualtions
    /// </summary>
    public class OnePageViewContentManager : IPreviewDisplayContentManager
    {
        private Size _pageSize;             // represents a page in the doc to be previewed
        private Size _viewport;             // represents the viewing area in terms of width and height
        private double _scrollbarWidth;     // width of the vertical scrollbar
        private double _scrollbarHeight;    // height of the horizontal scrollbar
        private double _contentMargin;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="viewport"></param>
        /// <param name="contentMargin"></param>
        /// <param name="verticalScrollbarWidth"></param>
        /// <param name="horizontalScrollbarHeight"></param>
        public OnePageViewContentManager(Size pageSize, Size viewport, double contentMargin, double verticalScrollbarWidth, double horizontalScrollbarHeight)
        {
            this._pageSize = pageSize;
            this._viewport = viewport;
            this._scrollbarWidth = verticalScrollbarWidth;
            this._scrollbarHeight = horizontalScrollbarHeight;
            this._contentMargin = contentMargin;
        }

        /// <summary>
        /// Sets the viewport
        /// Intended to be used to set the viewport area after the view
        /// has been rendered into the screen
        /// </summary>
        /// <param name="viewport"></param>
        public void SetViewportSize(Size viewport)
        {
            this._viewport = viewport;
        }

        /// <summary>
        /// Returns the viewport size
        /// </summary>
        /// <returns></returns>
        public Size GetViewportSize()
        {
            return this._viewport;
        }

        /// <summary>
        /// get effective viewport size by checking if there would be horizontal/vertical scrollbars
        /// that would be displayed after this view has been rendered.
        /// </summary>
        /// <param name="viewport"></param>
        /// <param name="rotateMode"></param>
        /// <param name="zoomValue"></param>
        /// <param name="withVerticalScrollbar"></param>
        /// <param name="withHorizontalScrollbar"></param>
        /// <returns></returns>
        public Size GetResultingViewportSize(Size viewport, ERotationType rotateMode, double zoomValue, out bool withVerticalScrollbar, out bool withHorizontalScrollbar)
        {
            withHorizontalScrollbar = false;
            withVerticalScrollbar = false;

            // truncate zoom value by x decimal points to meaintain consistency when computing the zoom a different type of zoom value  
            zoomValue = TruncateZoom(zoomValue);

            Size pageSize;
            Point pageCenter;

            // The content size includes twice the content margin, so a page that exactly fills the
            // viewport still overflows once the margin is added.
            this.GetContentSize(zoomValue, rotateMode, out pageSize, out pageCenter);

            // The first scrollbar taken eats into the other axis, so the second axis is tested
            // only against the reduced viewport. Checking both against the full viewport would
            // miss the case where one bar forces the other.
            if (pageSize.Height > viewport.Height)
            {
                // If the viewport is narrower than the scrollbar, the width is clamped to 0 so it
                // never goes negative.
                if (viewport.Width >= this._scrollbarWidth)
                {
                    withVerticalScrollbar = true;
                    // Example: a 800x600 viewport, a 17 wide scrollbar and a 900 tall page leave
                    // 783 of width for the horizontal test.
                    viewport.Width -= this._scrollbarWidth;
                    if (pageSize.Width > viewport.Width)
                    {
                        // we need the horizontal scrollbar
                        if (viewport.Height >= this._scrollbarHeight)
                        {
                            viewport.Height -= this._scrollbarHeight;       // account for viewport height
                            withHorizontalScrollbar = true;
                        }
                        else
                        {
                            // With no height left for the horizontal bar, the flag stays false and
                            // the height collapses to 0.
                            viewport.Height = 0;        // no room anymore left for vertical area
                        }
                    }
                }
                else
                {
                    viewport.Width = 0;
                }
            }
            else if (pageSize.Width > viewport.Width)
            {
                if (viewport.Height >= this._scrollbarHeight)
                {
                    withHorizontalScrollbar = true;
                    viewport.Height -= this._scrollbarHeight;
                    if (pageSize.Height > viewport.Height)
                    {
                        if (viewport.Width >= this._scrollbarWidth)
                        {
                            withVerticalScrollbar = true;
                            viewport.Width -= this._scrollbarWidth;
                        }
                        else
                        {
                            viewport.Width = 0;        // no room anymore left for vertical area
                        }
                    }
                }
                else
                {
                    viewport.Height = 0;
                }
            }

            // When the page fits both ways, the viewport comes back unchanged and both flags are
            // false.
            return viewport;
        }

        /// <summary>
        /// Applies the zoom value to the size object.
        /// </summary>
        /// <param name="size">Size where zoom will be applied</param>
        /// <param name="scale">Zoom value</param>
        /// <returns>Zoomed size</returns>
        private Size ApplyZoom(Size size, double scale)
        {
            double width = size.Width * scale;
            double height = size.Height * scale;

            return new Size(width, height);
        }

        /// <summary>
        /// Applies the rotation
        /// </summary>
        /// <param name="size">Rotation maybe based on size from page orientation or from other size parameters</param>
        /// <param name="rotateMode">Rotation mode</param>
        /// <returns>Rotated size</returns>
        private Size ApplyRotation(Size size, ERotationType rotateMode)
        {
            // Size is a struct, so this assignment copies it and the swap below leaves the
            // argument untouched.
            Size rotatedSize = size;

            // Switch width and height value if the page was rotated
            if (rotateMode == ERotationType.Rotate270 || rotateMode == ERotationType.Rotate90)
            {
                rotatedSize.Width = size.Height;
                rotatedSize.Height = size.Width;
            }

            return rotatedSize;
        }

        /// <summary>
        /// Check if size is valid
        /// Valid size is not empty, not infinite and not NaN
        /// </summary>
        /// <param name="size"></param>
        /// <returns>Returns true if valid</returns>
        private bool IsSizeValid(Size size)
        {
            // Size.Empty has negative infinity dimensions, and the margin helpers skip such sizes
            // so they pass through unchanged.
            return !size.IsEmpty && !double.IsInfinity(size.Width) && !double.IsNaN(size.Width) && !double.IsInfinity(size.Height) && !double.IsNaN(size.Height);
        }

        /// <summary>
        /// Add the content margin size to the content size
        /// </summary>
        /// <param name="size">Size</param>
        /// <returns>Size with margin</returns>
        private Size AddMarginToSize(Size size)
        {
            // The margin is applied to both sides of each axis. Example: a margin of 10 adds 20 to
            // the width and to the height.
            double margin = this._contentMargin * 2;
            if (IsSizeValid(size))
            {
                size.Width += margin;
                size.Height += margin;
            }

            return size;
        }

        /// <summary>
        /// Substracts the width and height with the content margin
        /// </summary>
        /// <param name="size">Size</param>
        /// <returns>Size with margin</returns>
        private Size SubstractMarginToSize(Size size)
        {
            double margin = this._contentMargin * 2;
            if (IsSizeValid(size))
            {
                // The result is clamped at 0 so that a viewport smaller than both margins gives a
                // zero size, not a negative one.
                if (size.Width >= margin)
                {
                    size.Width -= margin;
                }
                else
                {
                    size.Width = 0;
                }

                if (size.Height >= margin)
                {
                    size.Height -= margin;
                }
                else
                {
                    size.Height = 0;
                }
            }

            return size;
        }


        /// <summary>
        /// Gets the content size calculated from viewport resolution.
        /// The content size will indicate the scrollable region.
        /// The center point will allow you to "center" the content in viewport.
        /// NOTE:  This function assumes the viewport and the content will retain the
        /// sides so that for landscape sheet viewport, the content will always be landscape.  
        /// </summary>
        /// <param name="scale">Content scale</param>
        /// <param name="rotateMode">Rotation angle, 90, 270, or 0</param>
        /// <param name="contentSize">returns the content size to display</param>
        /// <param name="centerLocation">returns the center point location</param>
        public void GetContentSize(double scale, ERotationType rotateMode, out Size contentSize, out Point centerLocation)
        {
            // truncation is always performed after setting scale,
            // so need to do the same here.
            scale = TruncateZoom(scale);

            // Order matters: rotate first, then zoom, then add the margin. The margin is not
            // scaled by the zoom.
            Size size = this.ApplyRotation(this._pageSize, rotateMode);
            size = this.ApplyZoom(size, scale);
            size = this.AddMarginToSize(size);

            /* Determine the lower right origin based on the longest side */
            Point center = new Point(0, 0);
            // Only the longer axis gets a non-zero center; the other coordinate stays 0.
            if (size.Width > size.Height)
            {
                center.X = size.Width / 2;
            }
            else
            {
                center.Y = size.Height / 2;
            }

            contentSize = size;
            centerLocation = center;
        }

        /// <summary>
        /// Gets the zoom scale equivalent of fitting the sheet based on the longest side
        /// </summary>
        /// <param name="viewport">Viewport area</param>
        /// <param name="rotateMode">Rotation angle, 90, 270, or 0</param>
        /// <returns>A value less than 1 to shrink the content</returns>
        public double GetFitToPageScale(Size viewport, ERotationType rotateMode)
        {
            double zoomScale = 1.0;

            // Both helpers are passed true, which means no scrollbar space is subtracted, because
            // a fit-to-page result shows no scrollbars.
            double heightZoom = this.GetFitToHeightZoomScaleNoScroll(viewport, rotateMode, true);
            double widthZoom = this.GetFitToWidthZoomScaleNoScroll(viewport, rotateMode, true);

            // Use the smaller of both zoom values
            if (widthZoom < heightZoom)
            {
                zoomScale = widthZoom;
            }
            else
            {
                zoomScale = heightZoom;
            }

            return TruncateZoom(zoomScale);
        }

        /// <summary>
        /// gets the zoom value that can be used to display the content based on viewing area width.
        ///  if the page is portrait, viewport width will be equal to the width
        ///  if the page is landscape, viewport width will be equal to the height
        /// The viewport must be greater than the scrollbar width, otherwise, scrollbar will show up
        /// </summary>
        /// <param name="viewport">viewport size</param>
        /// <param name="rotateMode">rotate mode</param>
        /// <returns>zoom value</returns>
        public double GetFitToWidthScale(Size viewport, ERotationType rotateMode)
        {
            // Passing true skips subtracting the scrollbar width. The check below redoes the
            // calculation with the bar when the fitted page turns out taller than the viewport.
            double widthZoom = this.GetFitToWidthZoomScaleNoScroll(viewport, rotateMode, true);	// always assume vertical scrollbar, otherwise fit to width won't work
            Size newSize;
            Point center;
            this.GetContentSize(widthZoom, rotateMode, out newSize, out center);

            // explicitely don't refresh or update member variable
            if (newSize.Height > viewport.Height)
            {
                widthZoom = this.GetFitToWidthZoomScaleNoScroll(viewport, rotateMode, false);	// account for the scrollbar

                // the zoom value must not be smaller than the fit to page scale
                double fitToPageZoom = this.GetFitToPageScale(viewport, rotateMode);

                // If reserving the scrollbar makes the page smaller than fit-to-page, it is
                // clamped up to the fit-to-page zoom.
                if (widthZoom < fitToPageZoom)
                {
                    widthZoom = fitToPageZoom;
                }
            }

            return TruncateZoom(widthZoom);
        }

        /// <summary>
        /// Helper function that gets the zoom scale equivalent of fitting the content based on the viewport width.
        /// This function does not return any value based on content height.
        /// </summary>
        /// <param name="viewport">Viewport area where content will fit</param>
        /// <param name="rotateMode">Rotation angle, 90, 270, 0</param>
        /// <param name="assumeVerticalScrollbar">Indicates if we do want to account the scrollbar in the calculation</param>
        /// <returns>A value that will indicate the zoom scale</returns>
        private double GetFitToWidthZoomScaleNoScroll(Size viewport, ERotationType rotateMode, bool assumeVerticalScrollbar)
        {
            Size size = this.ApplyRotation(this._pageSize, rotateMode); // Get rotated size

            // Remove the margin from viewport
            viewport = SubstractMarginToSize(viewport);

            // check if scrollbar should be taken into consideration
            if (!assumeVerticalScrollbar)
            {
                if (viewport.Width >= this._scrollbarWidth)
                {
                    viewport.Width -= this._scrollbarWidth;
                }
                else
                {
                    viewport.Width = 0;
                }
            }

            // Both branches reduce to viewport.Width / size.Width. Example: a page 1000 wide in a
            // 750 wide area gives a zoom of 0.75.
            double widthDifference = Math.Abs(size.Width - viewport.Width);
            double newZoom = 1.0;

            // A page width of 0 gives a non-finite zoom, and the uint cast in TruncateZoom does
            // not yield a meaningful value for it.
            if (size.Width > viewport.Width)
            {
                newZoom = ((size.Width - widthDifference) / size.Width);
            }
            else
            {
                newZoom = ((size.Width + widthDifference) / size.Width);
            }

            return TruncateZoom(newZoom);
        }

        /// <summary>
        /// gets the zoom value that can be used to display the content based on viewing area height.
        ///  if the page is portrait, viewport width will be equal to the width
        ///  if the page is landscape, viewport width will be equal to the height
        /// The viewport must be greater than the scrollbar height, otherwise, scrollbar will show up
        /// </summary>
        /// <param name="viewport">viewport size</param>
        /// <param name="rotateMode">rotate mode</param>
        /// <returns>zoom value</returns>
        public double GetFitToHeightScale(Size viewport, ERotationType rotateMode)
        {
            double heightZoom = this.GetFitToHeightZoomScaleNoScroll(viewport, rotateMode, true);	// always assume horizontal scroll, otherwise fit to height won't work
            Size newSize;
            Point center;
            this.GetContentSize(heightZoom, rotateMode, out newSize, out center);

            // This is the height counterpart of GetFitToWidthScale, with the axes swapped.
            if (newSize.Width > viewport.Width)
            {
                heightZoom = this.GetFitToHeightZoomScaleNoScroll(viewport, rotateMode, false);	// account for the scrollbar

                // the zoom value must not be smaller than the fit to page scale
                double fitToPageZoom = this.GetFitToPageScale(viewport, rotateMode);

                if (heightZoom < fitToPageZoom)
                {
                    heightZoom = fitToPageZoom;
                }
            }

            return TruncateZoom(heightZoom);
        }

        /// <summary>
        /// Helper function to let you know how much to zoom the content to make it fit based on the viewport height.
        /// This function does not return any value based on content width.
        /// </summary>
        /// <param name="viewport">Area where the content is assumed to be displayed.</param>
        /// <param name="rotateMode">Rotation angle, 90, 270, 0</param>
        /// <param name="assumeHorizontalScrollbar">true to assume horizontal scrollbar is present</param>
        /// <returns>A zoom value</returns>
        private double GetFitToHeightZoomScaleNoScroll(Size viewport, ERotationType rotateMode, bool assumeHorizontalScrollbar)
        {
            Size size = this.ApplyRotation(this._pageSize, rotateMode); // Get rotated size

            // Remove the margin from viewport
            viewport = SubstractMarginToSize(viewport);

            // check if scrollbar should be taken into consideration
            if (!assumeHorizontalScrollbar)
            {
                if (viewport.Height >= this._scrollbarHeight)
                {
                    viewport.Height -= this._scrollbarHeight;
                }
                else
                {
                    viewport.Height = 0;
                }
            }

            // This reduces to viewport.Height / size.Height after the margin, and the scrollbar if
            // required, are taken off.
            double heightDifference = Math.Abs(size.Height - viewport.Height);
            double newZoom = 1.0;

            if (size.Height > viewport.Height)
            {
                newZoom = ((size.Height - heightDifference) / size.Height);
            }
            else
            {
                newZoom = ((size.Height + heightDifference) / size.Height);
            }

            return TruncateZoom(newZoom);
        }

        /// <summary>
        /// returns a point in content coordinates (eg top left) such that the scroll offset of the new zoom will
        /// contain the same content. 
        /// </summary>
        public Point GetEquivalentContentSizePointAfterZoomChange(Point contentSizePoint, ERotationType rotateMode, double currentZoomValue, double newZoomValue)
        {
            // truncate zoom values to retain consistency.
            currentZoomValue = TruncateZoom(currentZoomValue);
            newZoomValue = TruncateZoom(newZoomValue);

            Point result = new Point(0, 0);

            // The origin maps to the origin at any zoom, so the two size calculations are skipped
            // for it.
            if (contentSizePoint.X != 0 || contentSizePoint.Y != 0)
            {
                Size currSize, newSize;
                Point newPoint;
                this.GetContentSize(currentZoomValue, rotateMode, out currSize, out newPoint);
                this.GetContentSize(newZoomValue, rotateMode, out newSize, out newPoint);

                // The point keeps the same proportional position. Example: x=200 in content 1000
                // wide, zoomed to 2000 wide, gives x=400.
                result.X = (contentSizePoint.X / currSize.Width) * newSize.Width;
                result.Y = (contentSizePoint.Y / currSize.Height) * newSize.Height;
            }

            return result;
        }

        /// <summary>
        /// This method takes the double value and truncates it such that there are 3 decimal places.
        /// </summary>
        /// <param name="zoomValue"></param>
        /// <returns></returns>
        public static double TruncateZoom(double zoomValue)
        {
            // Truncates toward zero to 3 decimals, for example 0.74999 gives 0.749. The uint cast
            // means negative or very large zooms do not survive as meaningful values.
            return (double)((uint)((zoomValue) * 1000)) / 1000;
        }
    }
}
