using System;
using System.Windows;

namespace AdviceWarnInternal
{
    /// <summary>
    /// The paper rectangles and the scale of each layout. All lengths are in 1/96 inch, the unit
    /// ZoomCaluculation converts the margins and the binding shift to. A scale is 1 when a paper
    /// size is unknown (empty).
    /// </summary>
    partial class ZoomCalculator
    {
        #region Paper rectangle
        /// <summary>
        /// Sets paperRect to a paper of paperSize dots (at iResolution), placed at the origin.
        /// </summary>
        private void GetPaperRect(ref Rect paperRect, Size paperSize)
        {
            if (paperSize.IsEmpty)
            {
                paperRect = Rect.Empty;
                return;
            }

            paperRect = new Rect(0, 0,
                                 paperSize.Width * 96 / _IDriverSetting.iResolution,
                                 paperSize.Height * 96 / _IDriverSetting.iResolution);
        }
        #endregion

        #region Fit and N-up
        /// <summary>
        /// Scale that fits src into dest keeping its proportions: the smaller of the width and the
        /// height ratio.
        /// </summary>
        private double CalcNin1Zoom(Rect src, Rect dest)
        {
            if (src.IsEmpty || dest.IsEmpty)
            {
                return 1.0;
            }

            return Math.Min(dest.Width / src.Width, dest.Height / src.Height);
        }

        /// <summary>
        /// Scale of one page of an N-up sheet: dest less the margins (left, top, right, bottom) is
        /// divided into the grid of iNin1Type (0: 2 in 1, 1: 4, 2: 6, 3: 9, 4: 16 in 1; the 2 and
        /// 6 in 1 sheets are turned by the caller, so their grids are wider than tall) and src is
        /// fitted into one cell.
        /// </summary>
        private double CalcNin1Zoom(Rect src, Rect dest, double[] margin)
        {
            if (src.IsEmpty || dest.IsEmpty)
            {
                return 1.0;
            }

            int columns;
            int rows;
            switch (_IDriverSetting.iNin1Type)
            {
                case 0:
                    columns = 2;
                    rows = 1;
                    break;
                case 1:
                    columns = 2;
                    rows = 2;
                    break;
                case 2:
                    columns = 3;
                    rows = 2;
                    break;
                case 3:
                    columns = 3;
                    rows = 3;
                    break;
                case 4:
                    columns = 4;
                    rows = 4;
                    break;
                default:
                    columns = 1;
                    rows = 1;
                    break;
            }

            Rect cell = new Rect(0, 0,
                                 Math.Max(0, dest.Width - margin[0] - margin[2]) / columns,
                                 Math.Max(0, dest.Height - margin[1] - margin[3]) / rows);
            return CalcNin1Zoom(src, cell);
        }

        /// <summary>
        /// Scale added by a binding shift: src, fitted to dest, has to fit into dest less the shift
        /// instead; the result is the ratio of the two fits. The shift narrows the height for a
        /// binding at the top (iBindPosition 3) and the width for any other (0 auto, 1 left,
        /// 2 right).
        /// </summary>
        private double CalcNin1Zoom(Rect src, Rect dest, double shift)
        {
            if (src.IsEmpty || dest.IsEmpty)
            {
                return 1.0;
            }

            Rect shifted = dest;
            if (_IDriverSetting.iBindPosition == 3)
            {
                shifted.Height = Math.Max(0, dest.Height - shift);
            }
            else
            {
                shifted.Width = Math.Max(0, dest.Width - shift);
            }
            return CalcNin1Zoom(src, shifted) / CalcNin1Zoom(src, dest);
        }
        #endregion

        #region Poster
        /// <summary>
        /// Scale of poster printing: one page is enlarged over a square of sheets, 2 x 2 for
        /// iPosterType 0, 3 x 3 for 1 and 4 x 4 for 2.
        /// </summary>
        private double CalcPosterZoom()
        {
            return _IDriverSetting.iPosterType + 2;
        }
        #endregion

        #region Booklet
        /// <summary>
        /// Scale of a booklet page: two pages lie side by side on dest, so src is fitted into one
        /// half of it.
        /// </summary>
        private double ConvertBookletZoom(Rect src, Rect dest)
        {
            return ConvertBookletZoom(src, dest, 2, 1);
        }

        /// <summary>
        /// Scale of a booklet page when dest is divided into iLeftToRight columns and iTopToBottom
        /// rows: src is fitted into one of them.
        /// </summary>
        private double ConvertBookletZoom(Rect src, Rect dest, int iLeftToRight, int iTopToBottom)
        {
            if (src.IsEmpty || dest.IsEmpty)
            {
                return 1.0;
            }

            return CalcNin1Zoom(src, new Rect(0, 0, dest.Width / iLeftToRight, dest.Height / iTopToBottom));
        }
        #endregion
    }
}
