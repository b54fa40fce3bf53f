/*
 * Works out where the tabs of one tab-paper page sit and returns them as a TabPageSetting. The
 * constructor finds the page's tab data from its pipeline page number and duplex mode. Only when
 * that data exists does it fill the paper, printable-area and tab-height fields in device units,
 * using the X resolution for widths and the Y resolution for heights, and settle the tab position.
 * GetTabSetting builds frame and content point lists for selected and unselected tabs from those
 * fields, or returns null without tab data.
 */
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using System.Windows;
using XpsDocument = System.Windows.Documents;
using System.Collections.ObjectModel;

using PrintTicketLib.TalbeDex;
using PrintTicketLib.Device.PrintSettingsData;

using PT = PrintTicketLib.TalbeDex.Schema;


namespace DeviceWarnings2
{
    internal partial class TabPageLayoutCalculator
    {
        private const double WINDOWS_DPI = 96.0;
        private const double MM_DIVISIONS_INCH = 25.4;
        private const double MILIMETER_ONE_POINT_AS_96DPI = 0.03779527559055118;
        /// <summary>
        /// Set only when tab data is found; while false, the layout fields keep their defaults and
        /// GetTabSetting returns null.
        /// </summary>
        private bool _hasTabPaper = false;
        private PerPageData _perPageData;
        private int _virtualPipelinePageNum;
        private bool _isSimplexJob;
        private bool _isLandscape;

        private PerPageSetItemData _pageData;
        private PerPageIndexData _indexData;

        private double _paperWidthDot;
        private double _paperHeightDot;
        private double _paperMarginDot;
        private double _printableAreaStartXDot;
        private double _printableAreaWidthDot;
        private double _printableAreaHeightDot;
        private double _horizontalTabPositionDot;
        private double _tabH;
        private uint _maxWidthResolution = 1250;
        private uint _maxHeightResolution = 200;
        /// <summary>
        /// Stays TP1 when the page has no tab data.
        /// </summary>
        private PT.PerPageDataSchema.ETabPositionOption _tabPosition = PT.PerPageDataSchema.ETabPositionOption.TP1;


        public TabPageLayoutCalculator(PerPageData perPageData,
            PageResolutionData pageResolutionData,
            int virtualPipelinePageNum,
            bool isJobSimplex,
            bool isLandscape)
        {
            _perPageData = perPageData;
            _virtualPipelinePageNum = virtualPipelinePageNum;
            _isSimplexJob = isJobSimplex;
            _isLandscape = isLandscape;

            _pageData = _perPageData.GetTabDataOfTabPage(_virtualPipelinePageNum, isJobSimplex);

            if (_pageData != null && _pageData.TabData != null)
            {
                _hasTabPaper = true;

                // The tab index option's integer value selects the IndexData entry, so every
                // option value must fall within that list.
                _indexData = _perPageData.IndexData[(int)_pageData.TabData.TabIndexOption];
                _paperWidthDot = ToDeviceMatrics(_indexData.TabPaperSizeData.GetPageWidthDot(), pageResolutionData.PageResolutionX);
                _paperHeightDot = ToDeviceMatrics(_indexData.TabPaperSizeData.GetPageHeightDot(), pageResolutionData.PageResolutionY);
                _paperMarginDot = ToDeviceMatrics(_indexData.TabPaperSizeData.GetPageMarginDot(), pageResolutionData.PageResolutionX);

                _printableAreaStartXDot = 0;
                _printableAreaWidthDot = ToDeviceMatrics(_indexData.TabPaperSizeData.GetPrintableWidthDot(), pageResolutionData.PageResolutionX);
                _printableAreaHeightDot = ToDeviceMatrics(_indexData.TabPaperSizeData.GetPrintableHeightDot(), pageResolutionData.PageResolutionY);

                // Unlike the paper values above, this is the index value times 10 and is not
                // passed through the resolution conversion.
                _horizontalTabPositionDot = _indexData.HorizontalTabPositionIn10thMm * 10;

                // Y value measure up
                _tabH = _paperHeightDot;
                // Tab height is the paper height minus the upper margin, the lower margin and one
                // gap between each pair of tabs, shared evenly among the tabs. For example, a
                // height of 1000, margins of 50 and 50, a gap of 10 and a tab count of 4 give
                // (1000 - 50 - 30 - 50) / 4 = 217.5.
                _tabH -= (_indexData.UpperMargin + ((long)(GetTabCount(_indexData.TabCount) - 1u) * _indexData.Gap) + _indexData.LowerMargin);
                _tabH /= GetTabCount(_indexData.TabCount);
                

                // An alternate position is worked out from the page number, the per-page data and
                // the duplex mode; any other option is used as given.
                switch (_pageData.TabData.Position)
                {
                    case PT.PerPageDataSchema.ETabPositionOption.aleternate:
                        _tabPosition = CalculateAlternateTabPosition(_virtualPipelinePageNum, _perPageData, _isSimplexJob);
                        break;
                    default:
                        _tabPosition = _pageData.TabData.Position;
                        break;
                }
            }
        }

        public TabPageSetting GetTabSetting()
        {
            if (_hasTabPaper)
            {
                double rotateAngle = 0.0;
                Collection<Point> unselectedTabFrameVector = GetUnSelectedTabFrameData();
                Collection<Point> unSelectedTabContentVector = GetUnSelectedTabContentVector();
                Collection<Point> selectedTabFrameVector = GetSelectedTabFrameVector();
                Collection<Point> selectedTabContentVector= GetSelectedTabContentVector();

                // Landscape pages get a 90-degree rotation; portrait pages keep 0.
                if (_isLandscape)
                {
                    rotateAngle =90.0;
                }
                // The arguments go selected frame, unselected frame, unselected content, selected
                // content, which is not the order the lists are built in above.
                TabPageSetting tabSetting = new TabPageSetting(selectedTabFrameVector, unselectedTabFrameVector, unSelectedTabContentVector, selectedTabContentVector, rotateAngle);
                return tabSetting;
            }
            return null;
        }
    }
}
