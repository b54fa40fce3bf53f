/*
 * Warns that a page holds text at or below the size tolerance in the warning settings, and puts
 * the smallest size found into a localized message.
 */
namespace WELTAREL.PrintPreviewApp.Warnings
{
    using SGS = PPSGS_WELTAREL.PrintPreviewLib.SGS;
    using DorviVan;

    using System;
    using System.Windows;

    public class SmallTextPageWarning : IPageWarning
    {
        /// <summary>
        /// The localized format is read once, when the warning is created; WarningMessage fills in
        /// the stored size on each read.
        /// </summary>
        private String m_warningMessage = WELTAREL.PrintPreview.Localization.LocalizationData.Query(SGS.PPSGS5018);
        private int m_pageNumber;
        private int m_textSize;
        private bool m_visited;
        
        public SmallTextPageWarning(int pageNum, int smallestTextSize)
        {
            this.m_pageNumber = pageNum;
            this.m_textSize = smallestTextSize;
            this.m_visited = false;
        }

        #region IPageWarning Members
        public int PageNumber 
        { 
            get
            {
                return m_pageNumber;
            }
        }

        public String WarningMessage 
        { 
            get
            {
                return String.Format(m_warningMessage, m_textSize);
            }
        }

        public bool IsVisited
        {
            get
            {
                return m_visited;
            }
            set
            {
                m_visited = value;
            }
        }

        /// <summary>
        /// Needs warnings enabled, small text detection on, and a text size of zero or more that is
        /// within the tolerance. Example with tolerance 6: sizes 5 and 6 warn, 7 does not, and −1
        /// never does.
        /// </summary>
        public bool IsWarningExist(PageWarningSettings settings)
        {
            if (settings.IsEnabled &&
                settings.IsDetectSmallTextPage &&
                m_textSize > -1 &&
                m_textSize <= settings.SmallTextTolerance)
            {
                return true;
            }
            return false;
        }
        #endregion
    }

}
