namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// This enum represents paper orientation Portrait or Landscape
/// </summary>
	public enum OrientationEnum 
	{
		/// <summary>
		/// Portrait is 0 and is the default of the type.
		/// </summary>
		Portrait = 0, 
		Landscape = 1 
	}
}
