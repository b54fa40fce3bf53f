namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Enumeration defines different ranges of paper weight in the document
/// </summary>
	public enum PaperWeightEnum
	{
		/// <summary>
		/// Members name ranges, as in W40_49 for 40 to 49; W40_49 is 0 and is the default.
		/// </summary>
		W40_49 = 0,
        W50_61 = 1,
        W62_71 = 2,
        W72_91 = 3,
        W92_130 = 4,
        W131_161 = 5,
        W162_209 = 6,
        W210_244 = 7,
        W245_300 = 8
    }
}
