namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// How a copied page's print ticket is formed from the source job's tickets.
    /// </summary>
    public enum EPTMergeMode
    {
        /// <summary>
        /// The page keeps its own page-level ticket unchanged.
        /// </summary>
        FixedPagePT,
        /// <summary>
        /// The page gets one page-level ticket merged from the source sequence, document and page
        /// tickets, so it keeps its job's settings in another job.
        /// </summary>
        MinimumFixedPagePT
    }
}
