namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// types of duplex, namely One Sided, Two Sided/Short Edge and Two Sided/Long Edge
    /// </summary>
    public enum DuplexTypeEnum
    {
        /// <summary>
        /// Explicit values fix each integer, so keep them if these values are stored or cast.
        /// </summary>
        OneSided = 0,

        TwoSidedShortEdge = 1,

        TwoSidedLongEdge = 2
    }
}
