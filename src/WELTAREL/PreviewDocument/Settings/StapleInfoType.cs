namespace WELTAREL.PreviewDocument.Settings
{
	/// <summary>
	/// Staple positions front, middle and back; FrontStaple is zero and the default.
	/// </summary>
	public enum StapleInfoType
	{
		FrontStaple,
		MiddleStaple,
		BackStaple,
		/// <summary>
		/// Marks the device makes, marks of the document's own staple setting, and the single
		/// staple of a center staple fold.
		/// </summary>
		ForDevice,
		ForDocument,
		Single
	}
}
