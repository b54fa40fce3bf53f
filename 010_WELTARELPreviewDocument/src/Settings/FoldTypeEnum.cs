namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// The type of a fold line (mountain or valley)
    /// </summary>
    public enum FoldTypeEnum : int
    {
        None = 0,
        MountainFold = 1,
        ValleyFold = 2
    }
}
