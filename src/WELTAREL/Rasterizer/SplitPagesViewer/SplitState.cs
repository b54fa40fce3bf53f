namespace WELTAREL.Rasterizer.SplitPagesViewer
{
    /// <summary>
    /// How a previewed sheet side is split between its two pages (PreviewPageViewModel). The code
    /// names no member yet.
    /// </summary>
    public enum SplitState
    {
    }
}
