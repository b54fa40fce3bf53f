namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// The binding position (left, right, top or bottom) all relative the the sheet's front side
/// </summary>
	public enum BindingPositionEnum:int
	{
		/// <summary>
		/// Explicit values fix the integer for each side, so keep them if these values are stored
		/// or cast.
		/// </summary>
		Left = 0,
        Right = 1,
        Top = 2, 
        Bottom = 3,
        /// <summary>
        /// Left or right as the device decides; the views treat it as left.
        /// </summary>
        Auto = 4
	}
}
