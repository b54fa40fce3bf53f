// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    /// <summary>
    /// Maps each read-only static property to a string equal to its own name, e.g.
    /// LocDatabase.JobListViewTitle gives "JobListViewTitle"; the getter runs on every read, but
    /// the text is a literal, which the runtime interns, so repeated reads return the same string
    /// instance.
    /// </summary>
    internal static class LocDatabase
    {
        /// <summary>
        /// This text is a prefix of the next two, DatePostfix and DatePrefix, and of no other
        /// member here, so a StartsWith test on "JobListViewTemplateDate" accepts three members
        /// while an equality test accepts only this one.
        /// </summary>
        internal static string JobListViewTemplateDate { get { return "JobListViewTemplateDate"; } }
        internal static string JobListViewTemplateDatePostfix { get { return "JobListViewTemplateDatePostfix"; } }
        internal static string JobListViewTemplateDatePrefix { get { return "JobListViewTemplateDatePrefix"; } }
        internal static string JobListViewTemplateJobName { get { return "JobListViewTemplateJobName"; } }
        internal static string JobListViewTemplatePageCount { get { return "JobListViewTemplatePageCount"; } }
        internal static string JobListViewTitle { get { return "JobListViewTitle"; } }
        /// <summary>
        /// Returns the word "PageControlSpace", not whitespace.
        /// </summary>
        internal static string PageControlSpace { get { return "PageControlSpace"; } }
        internal static string PageControlTotalPage { get { return "PageControlTotalPage"; } }
        internal static string PageEditorIllegalViewModel { get { return "PageEditorIllegalViewModel"; } }
        internal static string PageEditorLogicalPageDocumentViewNextPageButton { get { return "PageEditorLogicalPageDocumentViewNextPageButton"; } }
        internal static string PageEditorLogicalPageDocumentViewPreviousPageButton { get { return "PageEditorLogicalPageDocumentViewPreviousPageButton"; } }
        /// <summary>
        /// The tooltip pair uses "Btn" where the pair above uses "Button", so the two pairs' texts
        /// share only their "PageEditor" start.
        /// </summary>
        internal static string PageEditorNextPageBtnTooltip { get { return "PageEditorNextPageBtnTooltip"; } }
        internal static string PageEditorPreviousPageBtnTooltip { get { return "PageEditorPreviousPageBtnTooltip"; } }
        internal static string WarningMachineryViewCurrentStatus { get { return "WarningMachineryViewCurrentStatus"; } }
        internal static string WarningMachineryViewFirstPageText { get { return "WarningMachineryViewFirstPageText"; } }
        internal static string WarningMachineryViewLastWarningStatus { get { return "WarningMachineryViewLastWarningStatus"; } }
        internal static string WarningMachineryViewTotalPagesText { get { return "WarningMachineryViewTotalPagesText"; } }
    }
}
