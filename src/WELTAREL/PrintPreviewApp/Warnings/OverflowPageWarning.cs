using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// 警告AT打印页预览溢出
    /// </summary>
    public class OverflowPageWarning : IPageWarning
    {
        #region Member Fields
        private int pageNumber;
        private bool isWarning;
        /// <summary>
        /// The message is looked up once, when the instance is created.
        /// </summary>
        private string warningMessage = LocalizationData.Query(LocalizationDataItem.EasyPrint_WarningMessage_Overflow);
        private bool isVisited;
        #endregion //Member Fields
        /// <summary>
        /// 初始化一pageWarnig where whether it contains a warning 取决于AE论证
        /// </summary>
        /// <param name="pageNum">page No.</param>
        /// <param name="isWarning">time to the warning除了得出结论</param>
        public OverflowPageWarning(int pageNum, bool isWarning)
        {
            this.pageNumber = pageNum;
            this.isWarning = isWarning;
            // Every warning starts unvisited.
            this.isVisited = false;
        }

        /// <summary>
        /// 获取出现警告的PageNumber初期化pageWarnig。
        /// </summary>
        /// <value>The page number.</value>
        public int PageNumber
        {
            get { return pageNumber; }
        }

        /// <summary>
        /// 获取警告消息了OverflowpageWarning。
        /// </summary>
        /// <value>The warning message.</value>
        public string WarningMessage
        {
            get { return warningMessage; }
        }

        /// <summary>
        /// 获取和复位访问除出现的布尔值。
        /// </summary>
        /// <value>If the pageWarning is visited,true;else false.</value>
        public bool IsVisited
        {
            get { return isVisited; }
            set { isVisited = value; }
        }

        /// <summary>
        /// Indicates a warning corresponding to the overflow report 否enable.
        /// </summary>
        /// <param name="settings">The PageWarningSettings.</param>
        /// <returns>If the listed page contains a warning ture;else false.</returns>
        public bool IsWarningExist(PageWarningSettings settings)
        {
            // A warning is reported only when warnings are enabled, overflow detection is on, and
            // this page was flagged.
            if (settings.IsEnabled && settings.IsDetectOverflowPage && isWarning)
            {
                return true;
            }
            return false;
        }
    }
}
