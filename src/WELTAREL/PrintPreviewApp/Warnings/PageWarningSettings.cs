using System.Windows;
using System.Windows.Controls;
using WELTAREL.PrintPreviewApp.JobListArea;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.Warnings.View;

using WELTAREL.PrintPreviewApp.PrintSavings.ViewModel;
using PageEditorLib.PageEditorWarnings;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// document page warning	 
    /// </summary>
    public class PageWarningSettings
    {
        /// <summary>
        /// Get and set Is Enabled
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Get and set whether or not to detect blank pages.
        /// </summary>
        public bool IsDetectBlankPage { get; set; }
        /// <summary>
        /// Get and set whether or not to detect overflow pages.
        /// </summary>
        public bool IsDetectOverflowPage { get; set; }
        /// <summary>
        /// Get and set whether or not to detect small text.
        /// </summary>
        public bool IsDetectSmallTextPage { get; set; }
        /// <summary>
        /// Threshold for mostly blank page.
        /// </summary>
        public uint BlankPageTolerance { get; set; }
        /// <summary>
        /// Threshold for small text.
        /// </summary>
        public uint SmallTextTolerance { get; set; }

        /// <summary>
        /// default constructor that configures this page warning item.
        /// </summary>
        public PageWarningSettings()
        {
            IsEnabled = true;

            IsDetectBlankPage = true;
            IsDetectOverflowPage = true;
            IsDetectSmallTextPage = true;

            // These values are taken as percentages; the blank threshold is 95 and the small text
            // threshold is 5.
            BlankPageTolerance = 95;
            SmallTextTolerance = 5;
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="pageWarningSettings"></param>
        public PageWarningSettings(PageWarningSettings pageWarningSettings)
        {
            // A null argument throws a NullReferenceException here.
            IsEnabled = pageWarningSettings.IsEnabled;
                     
            IsDetectBlankPage = pageWarningSettings.IsDetectBlankPage;
            IsDetectOverflowPage = pageWarningSettings.IsDetectOverflowPage;
            IsDetectSmallTextPage = pageWarningSettings.IsDetectSmallTextPage;

            BlankPageTolerance = pageWarningSettings.BlankPageTolerance;
            SmallTextTolerance = pageWarningSettings.SmallTextTolerance;
        }
    }
}
