namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Defines different folding modes
/// </summary>
	public enum EFoldMode:int
	{
		/// <summary>
		/// Explicit values 0 to 8; keep them if the integers are stored or exchanged.
		/// </summary>
		Off = 0,
        TwoFoldIn = 1,
        TwoFoldOut = 2,
        ThreeFoldIn =3,
        ThreeFoldOut = 4,
        ZigzagIn = 5,
        ZigZagOut = 6,
        ZFold1 = 7,
        ZFold2 = 8,
        /// <summary>
        /// Folds that none of the modes above is: the A3 gate, three and four folds the ticket
        /// conversion names, and the fold the stapler makes of a centre-stapled set.
        /// </summary>
        A3GateFoldDouble = 9,
        A3GateFoldSingle = 10,
        A3ThreeFolds = 11,
        A3FourFolds = 12,
        CenterStapled = 13
	}
}
