namespace WELTAREL.Rasterizer.SplitPagesViewer
{
    /// <summary>
    /// How the pages of a previewed sheet side are turned (PreviewPageViewModel.RotatePageMode).
    /// The code names no member yet.
    /// </summary>
    public enum RotatePageState
    {
    }
}
