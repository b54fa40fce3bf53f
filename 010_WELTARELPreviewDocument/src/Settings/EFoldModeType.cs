namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Specifies if fold is applied to all pages in document, or for each page
/// </summary>
	public enum EFoldModeType:int
	{
		/// <summary>
		/// Explicit values fix each integer; None is 0 and is the default of the type.
		/// </summary>
		None = 0,
		AllPage = 1,
        OnePage = 2,
		PageUnit = 3,
		/// <summary>
		/// The kinds of fold that the device options, the fold pipeline and the finisher name.
		/// </summary>
		MonoFold = 4,
		HalfFold = 5,
		CenterFold = 6,
		GateFold = 7,
		Gate = 8,
		DoubleParallelFold = 9,
		JapanFold = 10,
		ZFold = 11,
		Saddle = 12,
		Bind = 13,
		Booklet = 14,
		Fold_Cover = 15,
		Fold_Book = 16,
		Fold_Tri = 17,
		Manual = 18,
		Both = 19,
		PreTimingModeForFoldingXyMode = 20
	}
}
