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
        /// The fold modes that the ticket conversion, the device options, the fold maps, the
        /// finisher and the views name.
        /// </summary>
        A4OneFoldInMiddle = 9,
        A3TwoFolds = 10,
        A3GateFoldDouble = 11,
        A3GateFoldSingle = 12,
        A3ThreeFolds = 13,
        A3FourFolds = 14,
        LetterZFoldHorizontal = 15,
        LetterZFoldVertical = 16,
        Half = 17,
        HalfCenter = 18,
        HalfFold = 19,
        HalfFoldWithParfectBind = 20,
        Double = 21,
        ThreeFold = 22,
        TriFold = 23,
        TriFoldWithParfectBind = 24,
        InLetterFold = 25,
        OutLetterFold = 26,
        InLetterFold2 = 27,
        OutLetterFold2 = 28,
        ZFold = 29,
        ZFoldWithParfectBind = 30,
        CWind = 31,
        EWind = 32,
        eInside2Fold = 33,
        eInside3Fold = 34,
        eGateFold = 35,
        eKahuFold = 36,
        eZTriFold = 37,
        eTriZFold = 38,
        CenterStapled = 39,
        Folded = 40,
        XyReleaseMode = 41
	}
}
