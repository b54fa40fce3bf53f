namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// The type of a fold line (mountain or valley)
    /// </summary>
    public enum FoldTypeEnum : int
    {
        None = 0,
        MountainFold = 1,
        ValleyFold = 2,
        /// <summary>
        /// Fold shapes of the fold maps and the finisher (half, tri, Z, C and N folds), and the
        /// fold marks the views draw for normal, super thick and ultra super thick paper.
        /// </summary>
        Half = 3,
        Tri = 4,
        Z = 5,
        C = 6,
        N = 7,
        Normal = 8,
        SuperThick = 9,
        UltraSuperThick = 10
    }
}
