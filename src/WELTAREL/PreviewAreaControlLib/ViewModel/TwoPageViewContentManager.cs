using System;
using System.Linq;
using System.Windows;
using WELTAREL.PreviewAreaControlLib;
using WELTAREL.PreviewAreaControlLib.Data;
using PrintTicketLib;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    /// <summary>
    /// Handles the logic for the proper calculation of the maximize, fit to page and fit to width on a per page basis.
    /// </summary>
    public class TwoPageViewContentManager : IPreviewDisplayContentManager
    {
        #region Class Variables
        /// <summary>
        /// Always indexed at 0 and 1, so the array must hold at least two sizes; entry 0 is the
        /// first page before any rotation flip.
        /// </summary>
        private Size[] _pageSizes;
        private Size _viewport;
        private double _contentMargin;
        private EDisplayContentOrientation _orientation;
        private double _verticalScrollbarWidth;
        private double _horizontalScrollbarHeight;
        private double _marginBetweenSides;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pageSizes">Sizes of the two pages.</param>
        /// <param name="viewport">Size of the viewport in which the content will be placed.</param>
        /// <param name="margin">Margin between the two pages.</param>
        /// <param name="orientation">Orientation in which the two pages are placed.</param>
        public TwoPageViewContentManager(Size[] pageSizes, Size viewport, double margin, EDisplayContentOrientation orientation, double contentMargin, double verticalScrollbarWidth, double horizontalScrollbarHeight)
        {
            // The sizes, viewport and margins are kept as given; no check is made here, so
            // negative or NaN values flow into the later sums and ratios.
            _pageSizes = pageSizes;
            _viewport = viewport;
            _marginBetweenSides = margin;
            _orientation = orientation;
            _verticalScrollbarWidth = verticalScrollbarWidth;
            _horizontalScrollbarHeight = horizontalScrollbarHeight;
            _contentMargin = contentMargin;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This method truncates the zoom value to 4 significant decimal place
        /// </summary>
        /// <param name="zoomValue">Value to be truncated</param>
        /// <returns>truncated value</returns>
        public static double TruncateZoom(double zoomValue)
        {
            return OnePageViewContentManager.TruncateZoom(zoomValue);
        }

        /// <summary>
        /// Sets the viewport size to new size.
        /// </summary>
        /// <param name="viewport">New Viewport Size.</param>
        public void SetViewportSize(Size viewport)
        {
            _viewport = viewport;
        }

        #region Helpers

        /// <summary>
        /// Returns the size of the page taking the zoom Level into account.
        /// </summary>
        /// <param name="pageSize">Size of the page</param>
        /// <param name="zoomValue">Current predefined zoom value.</param>
        /// <returns>Size which takes into account the zoom value.</returns>
        private Size GetScaledSize(Size pageSize, double zoomValue)
        {
            double width = pageSize.Width * zoomValue;
            double height = pageSize.Height * zoomValue;

            return new Size(width, height);
        }

        /// <summary>
        /// This method is used to determine the new page size if rotation is applied.
        /// </summary>
        /// <param name="pageSize">Size to be rotated.</param>
        /// <param name="rotationType">Type of rotation.</param>
        /// <returns></returns>
        private Size GetRotatedPageSize(Size pageSize, ERotationType rotationType)
        {
            Size result = pageSize;

            // A quarter turn swaps width and height; 0 and 180 degrees keep the size as it is.
            if (rotationType == ERotationType.Rotate90 || rotationType == ERotationType.Rotate270)
            {
                result.Width = pageSize.Height;
                result.Height = pageSize.Width;
            }

            return result;
        }

        /// <summary>
        /// This method is used to determine the new content orientation if rotation is applied.
        /// </summary>
        /// <param name="orientation">Orientation to be rotated.</param>
        /// <param name="rotationType">Type of rotation.</param>
        /// <returns></returns>
        private EDisplayContentOrientation GetRotatedContentOrientation(EDisplayContentOrientation orientation, ERotationType rotationType)
        {
            EDisplayContentOrientation result = orientation;

            // A quarter turn of the whole sheet turns a side by side layout into a stacked one and
            // back.
            if (rotationType == ERotationType.Rotate90 || rotationType == ERotationType.Rotate270)
            {
                if (orientation == EDisplayContentOrientation.Horizontal)
                {
                    result = EDisplayContentOrientation.Vertical;
                }
                else if (orientation == EDisplayContentOrientation.Vertical)
                {
                    result = EDisplayContentOrientation.Horizontal;
                }
            }

            return result;
        }

        /// <summary>
        /// This method is used to determine whether the order of the pages is flipped by the rotation.
        /// </summary>
        /// <param name="orientation">Orientation of the content.</param>
        /// <param name="rotationType">Type of rotation.</param>
        /// <returns></returns>
        private bool IsFlippedOrientation(EDisplayContentOrientation orientation, ERotationType rotationType)
        {
            bool result = false;

            // The second page ends up first in layout order for 180 and 270 degrees when side by
            // side, and for 90 and 180 degrees when stacked.
            if (orientation == EDisplayContentOrientation.Horizontal)
            {
                if (rotationType == ERotationType.Rotate180 || rotationType == ERotationType.Rotate270)
                {
                    result = true;
                }
            }
            else if (orientation == EDisplayContentOrientation.Vertical)
            {
                if (rotationType == ERotationType.Rotate90 || rotationType == ERotationType.Rotate180)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// This method is used to verify a Size is valid.
        /// </summary>
        /// <param name="size">Size to be verified.</param>
        /// <returns></returns>
        private bool IsSizeValid(Size size)
        {
            // Size.Empty has negative infinite dimensions, so it fails here and is passed through
            // the margin helpers unchanged.
            return !size.IsEmpty
                && !Double.IsInfinity(size.Width)
                && !Double.IsNaN(size.Width)
                && !Double.IsInfinity(size.Height)
                && !Double.IsNaN(size.Height)
                ;
        }

        /// <summary>
        /// This method is used to add Content margin to the given size.
        /// </summary>
        /// <param name="size">Size to be updated with content margin.</param>
        /// <returns></returns>
        private Size AddContentMargin(Size size)
        {
            // The margin goes on both sides of each axis; with a margin of 10 a 300 by 200 size
            // becomes 320 by 220.
            double margin = _contentMargin * 2;
            if (IsSizeValid(size))
            {
                size.Width += margin;
                size.Height += margin;
            }
            return size;
        }

        /// <summary>
        /// This method is used to add a single Content margin to the given size.
        /// </summary>
        /// <param name="size">Size to be updated with the margin.</param>
        /// <returns></returns>
        private Size AddExtraMargin(Size size)
        {
            // Only one margin is added per axis, for the leading edge alone.
            double margin = _contentMargin;
            if (IsSizeValid(size))
            {
                size.Width += margin;
                size.Height += margin;
            }
            return size;
        }

        /// <summary>
        /// This method is used to remove Content margin from the given size.
        /// </summary>
        /// <param name="size">Size to be updated with content margin.</param>
        /// <returns></returns>
        private Size RemoveContentMargin(Size size)
        {
            double margin = _contentMargin * 2.0;
            if (IsSizeValid(size))
            {
                // Each axis is clamped at zero rather than made negative, so a viewport smaller
                // than the margins gives a factor of zero, not a negative one.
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
        /// Calculates the size of both pages placed in the given orientation, including the content margin.
        /// </summary>
        /// <param name="page1Size">Size of the first page.</param>
        /// <param name="page2Size">Size of the second page.</param>
        /// <param name="marginBetweenSides">Margin between the two pages.</param>
        /// <param name="orientation">Orientation of the pages.</param>
        /// <returns></returns>
        private Size GetContentSize(Size page1Size, Size page2Size, double marginBetweenSides, EDisplayContentOrientation orientation)
        {
            Size printerSize = new Size();
            if (orientation == EDisplayContentOrientation.Horizontal)
            {
                // Side by side, the widths add up with the gap between them and the taller page
                // sets the height; stacked is the same rule with the axes swapped.
                printerSize.Width = page1Size.Width + marginBetweenSides + page2Size.Width;
                if (page1Size.Height > page2Size.Height)
                {
                    printerSize.Height = page1Size.Height;
                }
                else
                {
                    printerSize.Height = page2Size.Height;
                }
            }
            else if (orientation == EDisplayContentOrientation.Vertical)
            {
                printerSize.Height = page1Size.Height + marginBetweenSides + page2Size.Height;
                if (page1Size.Width > page2Size.Width)
                {
                    printerSize.Width = page1Size.Width;
                }
                else
                {
                    printerSize.Width = page2Size.Width;
                }
            }
            // The result includes the content margin on every edge, so it matches the scrollable
            // extent and not just the pages.
            printerSize = AddContentMargin(printerSize) ;
            return printerSize;
        }

        /// <summary>
        /// Calculates the point in the middle of the margin between the two pages.
        /// </summary>
        private Point GetMidPoint(Size pageSize, double marginBetweenSides, EDisplayContentOrientation orientation)
        {
            Point midPoint = new Point(0,0);

            if (orientation == EDisplayContentOrientation.Horizontal)
            {
                // The leading content margin is added so the mid point is measured from the
                // content edge; with a margin of 10, a page 300 wide and a gap of 20 it falls at X
                // = 300 + 10 + 10 = 320.
                pageSize.Width +=  +_contentMargin;
                midPoint.X = pageSize.Width + marginBetweenSides / 2;
            }
            else if (orientation == EDisplayContentOrientation.Vertical)
            {
                pageSize.Height += +_contentMargin;
                midPoint.Y = pageSize.Height + marginBetweenSides / 2;
            }

            return midPoint;
        }

        /// <summary>
        /// Calculates the factor by which zoom is to be applied to show both pages in fit to page mode.
        /// </summary>
        /// <param name="viewport">Size of the Preview Content Control windows.</param>
        /// <param name="orientation">Orientation of the sides.</param>
        /// <param name="marginBetweenSides">Margin between the two pages.</param>
        /// <param name="page1Size">Side1 displayed Size.</param>
        /// <param name="page2Size">Side2 displayed Size.</param>
        /// <param name="allowHZ">Indicates if the horizontal scrollbar height is left out of the viewport.</param>
        /// <returns>Zoom factor.</returns>
        private double GetFactorToFitScreen(Size viewport, EDisplayContentOrientation orientation,double marginBetweenSides, Size page1Size,Size page2Size, bool allowHZ) 
        {
            double result = 0.0;
            double dim = 0.0;

            // The margins and optionally the scrollbar are taken away first, so the factor fits
            // the pages into the usable area only.
            viewport = RemoveContentMargin(viewport);
            if (!allowHZ)
            {
                if (viewport.Height >= _horizontalScrollbarHeight)
                {
                    viewport.Height -= _horizontalScrollbarHeight;
                }
                else
                {
                    viewport.Height = 0;
                }
            }
                
            if (orientation == EDisplayContentOrientation.Horizontal)
            {
                dim = viewport.Height;
            }
            else if (orientation == EDisplayContentOrientation.Vertical)
            {
                // Stacked pages share the height, each getting half of it less half the gap; a
                // usable height of 800 with a gap of 20 gives 390 per page.
                dim = (viewport.Height/2 - marginBetweenSides/2);
            }

            // The smaller factor wins so both pages fit; f1 is skipped when it is infinite or NaN,
            // as from a zero height page, and f2 is then used even if it is also unusable.
            double f1 = dim / page1Size.Height;
            double f2 = dim / page2Size.Height;

            if (f1 < f2 && !double.IsInfinity(f1) && !double.IsNaN(f1) && !double.IsNegativeInfinity(f1) && !double.IsPositiveInfinity(f1))
            {
                result = f1;
            }
            else
            {
                result = f2;
            }

            return result;
        }

        /// <summary>
        /// Calculates the factor by which zoom is to be applied to show both pages in fit to width mode.
        /// </summary>
        /// <param name="viewport">Size of the Preview Content Control windows.</param>
        /// <param name="orientation">Orientation of the sides.</param>
        /// <param name="marginBetweenSides">Margin between the two pages.</param>
        /// <param name="page1Size">Side1 displayed Size.</param>
        /// <param name="page2Size">Side2 displayed Size.</param>
        /// <param name="allowVT">Indicates if the vertical scrollbar width is left out of the viewport.</param>
        /// <returns>Zoom factor.</returns>
        private double GetFactorToFitWidth(Size viewport, EDisplayContentOrientation orientation, double marginBetweenSides, Size page1Size, Size page2Size, bool allowVT) 
        {
            double result = 0.0;
            double dim = 0.0;

            viewport = RemoveContentMargin(viewport);

            if (!allowVT)
            {
                if (viewport.Width >= _verticalScrollbarWidth)
                {
                    viewport.Width -= _verticalScrollbarWidth;
                }
                else
                {
                    viewport.Width = 0;
                }
            }

            if (orientation == EDisplayContentOrientation.Horizontal)
            {
                // Side by side pages share the width the same way, each getting half of it less
                // half the gap.
                dim = (viewport.Width/2 - marginBetweenSides/2);
            }
            else if (orientation == EDisplayContentOrientation.Vertical)
            {
                dim = viewport.Width;
            }


            double f1 = (dim) / page1Size.Width;
            double f2 = (dim) / page2Size.Width;

            // Same choice as in the fit to screen factor: the smaller ratio, unless f1 is not
            // finite.
            if (f1 < f2 && !double.IsInfinity(f1) && !double.IsNaN(f1) && !double.IsNegativeInfinity(f1) && !double.IsPositiveInfinity(f1))
            {
                result = f1;
            }
            else
            {
                result = f2;
            }

            return result;
        }



        /// <summary>
        /// This method is used to get the viewport size.
        /// </summary>
        /// <returns>The viewport size.</returns>
        public Size GetViewportSize()
        {
            return _viewport;
        }

        /// <summary>
        /// This method is used to retrieve the resulting viewport size for the given size.
        /// </summary>
        /// <param name="viewport">Size to be checked.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <param name="zoomValue">Current zoom value.</param>
        /// <param name="withVerticalScrollbar">Indicates if Vertical scrollbar is displayed .</param>
        /// <param name="withHorizontalScrollbar">Indicates if Horizontal scrollbar is displayed </param>
        /// <returns>Size of the viewport that can be occupied.</returns>
        public Size GetResultingViewportSize(Size viewport, ERotationType rotateMode, double zoomValue, out bool withVerticalScrollbar, out bool withHorizontalScrollbar)
        {
            withHorizontalScrollbar = false;
            withVerticalScrollbar = false;
            // Truncated so the content size matches the one computed for the zoom actually shown.
            zoomValue = TruncateZoom(zoomValue);

            Size contentSize;
            Point midPoint;
            GetContentSize(zoomValue, rotateMode, out contentSize, out midPoint);

            // A vertical scrollbar narrows the viewport, which can then require a horizontal one
            // too, so the second bar is checked only after the first has been subtracted.
            if (contentSize.Height > viewport.Height)
            {
                if (viewport.Width >= _verticalScrollbarWidth)
                {
                    withVerticalScrollbar = true;
                    viewport.Width -= _verticalScrollbarWidth;
                    if (contentSize.Width > viewport.Width)
                    {
                        if (viewport.Height >= _horizontalScrollbarHeight)
                        {
                            viewport.Height -= _horizontalScrollbarHeight;
                            withHorizontalScrollbar = true;
                        }
                        else
                        {
                            viewport.Height = 0;
                        }
                    }
                }
                else
                {
                    // When the viewport is narrower than the scrollbar, no bar is reported and the
                    // width collapses to zero.
                    viewport.Width = 0;
                }
            }
            else if (contentSize.Width > viewport.Width)
            {
                if (viewport.Height >= _horizontalScrollbarHeight)
                {
                    withHorizontalScrollbar = true;
                    viewport.Height -= _horizontalScrollbarHeight;
                    if (contentSize.Height > viewport.Height)
                    {
                        if (viewport.Width >= _verticalScrollbarWidth)
                        {
                            withVerticalScrollbar = true;
                            viewport.Width -= _verticalScrollbarWidth;
                        }
                        else
                        {
                            viewport.Width = 0;
                        }
                    }
                }
                else
                {
                    viewport.Height = 0;
                }
            }
            return viewport;
        }
        #endregion
        #region Interface Implementations

        /// <summary>
        /// This method is used to retrieve the scaled and rotated sizes of both pages.
        /// </summary>
        /// <param name="scale">Current zoom scale.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <param name="page1">Size of the first displayed page.</param>
        /// <param name="page2">Size of the second displayed page.</param>
        private void GetPageSizes(double scale, ERotationType rotateMode, out Size page1, out Size page2)
        {
            // Scaling happens before rotation and both pages use the same scale; the swap
            // afterwards puts them in displayed order.
            Size scaledPage1Size = GetScaledSize(_pageSizes[0], scale);
            Size scaledPage2Size = GetScaledSize(_pageSizes[1], scale);

            scaledPage1Size = GetRotatedPageSize(scaledPage1Size, rotateMode);
            scaledPage2Size = GetRotatedPageSize(scaledPage2Size, rotateMode);

            Size temp = new Size();
            if (IsFlippedOrientation(_orientation, rotateMode))
            {
                temp = scaledPage1Size;
                scaledPage1Size = scaledPage2Size;
                scaledPage2Size = temp;
            }

            page1 = scaledPage1Size;
            page2 = scaledPage2Size;
        }

        /// <summary>
        /// This method is used to retrieve the content size.
        /// </summary>
        /// <param name="scale">Current zoom scale.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <param name="contentSize">Content size of the page.</param>
        /// <param name="centerLocation">Center Location of the content.</param>
        public void GetContentSize(double scale, ERotationType rotateMode, out Size contentSize, out Point centerLocation)
        {
            scale = TruncateZoom(scale);

            Size scaledPage1Size;
            Size scaledPage2Size;
            GetPageSizes(scale, rotateMode, out scaledPage1Size, out scaledPage2Size);

            // The rotated orientation must be used here, since a quarter turn changes which axis
            // the pages are laid along.
            EDisplayContentOrientation tempOrientation = GetRotatedContentOrientation(_orientation, rotateMode);
            centerLocation = GetMidPoint(scaledPage1Size, _marginBetweenSides, tempOrientation);

            contentSize = GetContentSize(scaledPage1Size, scaledPage2Size, _marginBetweenSides, tempOrientation);
        }

        /// <summary>
        /// Retrieves the scale factor which will enable the content to display all the pages along with the margin
        /// </summary>
        /// <param name="viewport_Corrected">Size within which the page is to Fit.(withscroll bars)</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <returns>The scale factor.</returns>
        public double GetFitToPageScale(Size viewport_Corrected, ERotationType rotateMode)
        {
            double scale = 0;

            //Calculate by considering both pages shown in the same time
            double f1 = GetFactorToFitWidth(viewport_Corrected, rotateMode, true);
            double f2 = GetFactorToFitScreen(viewport_Corrected, rotateMode, true);
            // Fit to page takes the smaller of the two fit factors, with no room kept for either
            // scrollbar.
            if (f1 < f2)
            {
                scale = f1;
            }
            else
            {
                scale = f2;
            }

            return TruncateZoom(scale);
        }

        public double GetFitToWidthScale(Size viewport, ERotationType rotateMode)
        {
            Size contentSize;
            Point centerLocation;

            //Calculate without the vertical scroll bar
            double f1 = GetFactorToFitWidth(viewport, rotateMode, true);
            GetContentSize(f1, rotateMode, out contentSize, out centerLocation);
            // If fitting the width overflows the height, a vertical bar will show, so the width is
            // fitted again without the bar's width, but never below fit to page.
            if (contentSize.Height > viewport.Height)
            {
                //Calculate along with the vertical scroll bar
                f1 = GetFactorToFitWidth(viewport, rotateMode, false);
                double fitToPage = GetFitToPageScale(viewport, rotateMode);
                if (f1 < fitToPage)
                {
                    f1 = fitToPage;
                }
            }
            return TruncateZoom(f1);
        }


        /// <summary>
        /// Retrieves the scale factor which will enable the sides get accomodated within the viewport horizontally
        /// </summary>
        /// <param name="viewport">Size within which the page is to Fit.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <param name="allowVT">Indicates if the vertical scrollbar width is left out of the viewport.</param>
        /// <returns>The scale factor.</returns>
        private double GetFactorToFitWidth(Size viewport, ERotationType rotateMode, bool allowVT)
        {
            // The unscaled sizes are rotated here, since the factor is a ratio of the viewport to
            // the page size at zoom 1.
            Size tempPage1 = GetRotatedPageSize(_pageSizes[0], rotateMode);
            Size tempPage2 = GetRotatedPageSize(_pageSizes[1], rotateMode);
            EDisplayContentOrientation tempOrientation = GetRotatedContentOrientation(_orientation, rotateMode);
            return GetFactorToFitWidth(viewport, tempOrientation, _marginBetweenSides, tempPage1, tempPage2, allowVT);
        }
        /// <summary>
        /// Retrieves the scale factor which will enable the sides get accomodated within the viewport vertically
        /// </summary>
        /// <param name="viewport">Size within which the page is to Fit.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <returns>The scale factor.</returns>
        public double GetFitToHeightScale(Size viewport, ERotationType rotateMode)
        {
            Size contentSize;
            Point centerLocation;

            //Calculate without the horizontal scroll bar
            double f1 = GetFactorToFitScreen(viewport, rotateMode, true);
            GetContentSize(f1, rotateMode, out contentSize, out centerLocation);
            // Mirror of fit to width: a horizontal overflow means a horizontal bar, and the result
            // is again kept at or above fit to page.
            if (contentSize.Width > viewport.Width)
            {
                //Calculate along with the horizontal scroll bar
                f1 = GetFactorToFitScreen(viewport, rotateMode, false);
                double fitToPage = GetFitToPageScale(viewport, rotateMode);
                if (f1 < fitToPage)
                {
                    f1 = fitToPage;
                }
            }
            return TruncateZoom(f1);
        }

        /// <summary>
        /// Retrieves the scale factor which will enable the sides get accomodated within the viewport vertically
        /// </summary>
        /// <param name="viewport">Size within which the page is to Fit.</param>
        /// <param name="rotateMode">Rotation factor applied on page.</param>
        /// <param name="allowHZ">Indicates if the horizontal scrollbar height is left out of the viewport.</param>
        /// <returns>The scale factor.</returns>
        private double GetFactorToFitScreen(Size viewport, ERotationType rotateMode, bool allowHZ)
        {
            Size tempPage1 = GetRotatedPageSize(_pageSizes[0], rotateMode);
            Size tempPage2 = GetRotatedPageSize(_pageSizes[1], rotateMode);
            EDisplayContentOrientation tempOrientation = GetRotatedContentOrientation(_orientation, rotateMode);
            return GetFactorToFitScreen(viewport, tempOrientation, _marginBetweenSides, tempPage1, tempPage2, allowHZ);
            }

        /// <summary>
        /// Returns the equivalent page size point so that the center remains the same on zoom value change.
        /// </summary>
        /// <param name="contentSizePoint">The contentSizePoint which is to be equivalent</param>
        /// <param name="rotateMode">Rotation factor applied the side.</param>
        /// <param name="currentZoomValue">Current zoom scale.</param>
        /// <param name="newZoomValue">New zoom scale.</param>
        /// <returns></returns>
        public Point GetEquivalentContentSizePointAfterZoomChange(
            Point contentSizePoint,
            ERotationType rotateMode,
            double currentZoomValue,
            double newZoomValue )
        {
            currentZoomValue = TruncateZoom(currentZoomValue);
            newZoomValue = TruncateZoom(newZoomValue);

            Size currentPageSize1;
            Size currentPageSize2;
            GetPageSizes(currentZoomValue, rotateMode, out currentPageSize1, out currentPageSize2);

            Size newPageSize1;
            Size newPageSize2;
            GetPageSizes(newZoomValue, rotateMode, out newPageSize1, out newPageSize2);

            EDisplayContentOrientation tempOrientation = GetRotatedContentOrientation(_orientation, rotateMode);

            // The content is split into first page, gap and second page, each with its share of
            // the margin, and a point is rescaled within the part it falls in, so the gap keeps
            // its fixed size while the pages scale.
            Point newContentPoint = new Point();
            if (tempOrientation == EDisplayContentOrientation.Horizontal)
            {
                // Along the layout axis each page carries one content margin and across it two,
                // matching the sizes used for the layout.
                currentPageSize1.Width += _contentMargin;
                currentPageSize2.Width += _contentMargin;
                newPageSize1.Width += _contentMargin;
                newPageSize2.Width += _contentMargin;

                currentPageSize1.Height += (_contentMargin*2);
                currentPageSize2.Height += (_contentMargin*2);
                newPageSize1.Height += (_contentMargin*2);
                newPageSize2.Height += (_contentMargin * 2); 

                // A point past the end of the second page matches no branch and comes back as (0,
                // 0).
                if (contentSizePoint.X <= currentPageSize1.Width)
                {
                    newContentPoint = GetSimpleEquivalentPoint(contentSizePoint, currentPageSize1, newPageSize1);
                }
                else if (contentSizePoint.X <= currentPageSize1.Width + _marginBetweenSides)
                {
                    // In the gap only the cross axis scales, against the larger of the two page
                    // heights; the along axis keeps its offset because the gap width is the same
                    // before and after.
                    Point mpt = new Point(contentSizePoint.X - currentPageSize1.Width, contentSizePoint.Y);
                    Size tsz = new Size(_marginBetweenSides, currentPageSize1.Height > currentPageSize2.Height ? currentPageSize1.Height : currentPageSize2.Height);
                    Size psz = new Size(_marginBetweenSides, newPageSize1.Height > newPageSize2.Height ? newPageSize1.Height : newPageSize2.Height);
                    newContentPoint = GetSimpleEquivalentPoint(mpt, tsz, psz);
                    newContentPoint.X += newPageSize1.Width;
                }
                else if (contentSizePoint.X <= (currentPageSize1.Width + _marginBetweenSides + currentPageSize2.Width))
                {
                    Point mpt = new Point(contentSizePoint.X - _marginBetweenSides - currentPageSize1.Width, contentSizePoint.Y);
                    newContentPoint = GetSimpleEquivalentPoint(mpt, currentPageSize2, newPageSize2);
                    newContentPoint.X += (newPageSize1.Width + _marginBetweenSides);
                }
            }
            else if (tempOrientation==EDisplayContentOrientation.Vertical)
            {
                currentPageSize1.Width += (_contentMargin*2);
                currentPageSize2.Width += (_contentMargin*2);
                newPageSize1.Width += (_contentMargin*2);
                newPageSize2.Width += (_contentMargin*2);

                currentPageSize1.Height += _contentMargin;
                currentPageSize2.Height += _contentMargin;
                newPageSize1.Height += _contentMargin;
                newPageSize2.Height += _contentMargin;

                if (contentSizePoint.Y <= currentPageSize1.Height)
                {
                    newContentPoint = GetSimpleEquivalentPoint(contentSizePoint, currentPageSize1, newPageSize1);
                }
                else if (contentSizePoint.Y <= currentPageSize1.Height + _marginBetweenSides)
                {
                    Point mpt = new Point(contentSizePoint.X, contentSizePoint.Y - currentPageSize1.Height);
                    Size tsz = new Size(currentPageSize1.Width > currentPageSize2.Width ? currentPageSize1.Width : currentPageSize2.Width, _marginBetweenSides);
                    Size psz = new Size(newPageSize1.Width > newPageSize2.Width ? newPageSize1.Width : newPageSize2.Width, _marginBetweenSides);
                    newContentPoint = GetSimpleEquivalentPoint(mpt, tsz, psz);
                    newContentPoint.Y += newPageSize1.Height;
                }
                else if (contentSizePoint.Y <= (currentPageSize1.Height + _marginBetweenSides + currentPageSize2.Height))
                {
                    Point mpt = new Point(contentSizePoint.X, contentSizePoint.Y - _marginBetweenSides - currentPageSize1.Height);
                    newContentPoint = GetSimpleEquivalentPoint(mpt, currentPageSize2, newPageSize2);
                    newContentPoint.Y += (newPageSize1.Height + _marginBetweenSides);
                }
            }

            return newContentPoint;
        }

        /// <summary>
        /// Scales a point from the current page size to the new page size.
        /// </summary>
        /// <param name="currentPagePoint">Point on the current page.</param>
        /// <param name="currentPageSize">Current page size.</param>
        /// <param name="newPageSize">New page size.</param>
        /// <returns></returns>
        private Point GetSimpleEquivalentPoint(Point currentPagePoint, Size currentPageSize, Size newPageSize)
        {
            // A zero sized current page gives NaN or infinite coordinates here.
            return new Point(currentPagePoint.X / currentPageSize.Width * newPageSize.Width, currentPagePoint.Y / currentPageSize.Height * newPageSize.Height);
        }
        #endregion

        #endregion


    }
}
