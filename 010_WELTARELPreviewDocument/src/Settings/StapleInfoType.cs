namespace WELTAREL.PreviewDocument.Settings
{
	/// <summary>
	/// Staple positions front, middle and back; FrontStaple is zero and the default.
	/// </summary>
	public enum StapleInfoType
	{
		FrontStaple,
		MiddleStaple,
		BackStaple
	}
}
