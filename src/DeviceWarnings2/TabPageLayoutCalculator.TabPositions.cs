using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using PrintTicketLib.TalbeDex;

using PT = PrintTicketLib.TalbeDex.Schema;

namespace DeviceWarnings2
{
    // The tab paper: a body with the tab column along its right edge, the column split into
    // TabCount tabs of height _tabH between the upper and lower margins, Gap apart. The selected
    // tab sticks out of the body; the rest of the column is cut away.
    internal partial class TabPageLayoutCalculator
    {
        /// <summary>
        /// Device dots at the given resolution to 96-DPI units.
        /// </summary>
        private static double ToDeviceMatrics(int dots, int resolution)
        {
            return resolution > 0 ? dots * WINDOWS_DPI / resolution : dots;
        }

        private static uint GetTabCount(PT.PerPageDataSchema.ETabCountOption tabCount)
        {
            return (uint)tabCount + 1u;
        }

        /// <summary>
        /// Alternate positions step through the tabs, one per tab page: the n-th tab page of the
        /// job (counted from 0 over the tab pages before this one) gets tab n modulo TabCount.
        /// </summary>
        private PT.PerPageDataSchema.ETabPositionOption CalculateAlternateTabPosition(int virtualPipelinePageNum, PerPageData perPageData, bool isJobSimplex)
        {
            int ordinal = 0;
            foreach (PerPageSetItemData item in perPageData.VectorItems)
            {
                int page;
                if (item.TabData != null && int.TryParse(item.PageNumberText, out page) && page < virtualPipelinePageNum
                    && perPageData.GetTabDataOfTabPage(page, isJobSimplex) != null)
                {
                    ordinal++;
                }
            }
            return (PT.PerPageDataSchema.ETabPositionOption)(ordinal % (int)GetTabCount(_indexData.TabCount) + (int)PT.PerPageDataSchema.ETabPositionOption.TP1);
        }

        private double TabColumnLeft
        {
            get { return _printableAreaStartXDot + _printableAreaWidthDot; }
        }

        private double SelectedTabTop
        {
            get
            {
                int index = (int)_tabPosition - (int)PT.PerPageDataSchema.ETabPositionOption.TP1;
                return _indexData.UpperMargin + (index < 0 ? 0 : index) * (_tabH + _indexData.Gap);
            }
        }

        /// <summary>
        /// The part of the tab column above the selected tab.
        /// </summary>
        private Collection<Point> GetUnSelectedTabFrameData()
        {
            return Rectangle(TabColumnLeft, 0, _paperWidthDot, SelectedTabTop);
        }

        /// <summary>
        /// The part of the tab column below the selected tab.
        /// </summary>
        private Collection<Point> GetUnSelectedTabContentVector()
        {
            return Rectangle(TabColumnLeft, SelectedTabTop + _tabH, _paperWidthDot, _paperHeightDot);
        }

        /// <summary>
        /// The outline of the sheet: the body and the selected tab.
        /// </summary>
        private Collection<Point> GetSelectedTabFrameVector()
        {
            double top = SelectedTabTop;
            return new Collection<Point>(new List<Point>
            {
                new Point(0, 0), new Point(TabColumnLeft, 0), new Point(TabColumnLeft, top), new Point(_paperWidthDot, top),
                new Point(_paperWidthDot, top + _tabH), new Point(TabColumnLeft, top + _tabH), new Point(TabColumnLeft, _paperHeightDot), new Point(0, _paperHeightDot)
            });
        }

        /// <summary>
        /// The selected tab, where its text is printed.
        /// </summary>
        private Collection<Point> GetSelectedTabContentVector()
        {
            return Rectangle(TabColumnLeft, SelectedTabTop, _paperWidthDot, SelectedTabTop + _tabH);
        }

        private static Collection<Point> Rectangle(double left, double top, double right, double bottom)
        {
            return new Collection<Point>(new List<Point> { new Point(left, top), new Point(right, top), new Point(right, bottom), new Point(left, bottom) });
        }
    }
}
