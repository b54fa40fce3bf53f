namespace WELTAREL.Rasterizer
{
    /// <summary>
    /// Identifies the viewer that asked for a rendering; it is part of the rasterized-image cache
    /// key, so each caller keeps its own entries.
    /// </summary>
    public enum FixedPageViewerCallerEnum
    {
        None,
    }
}
