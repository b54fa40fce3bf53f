namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// indicates the type of separator page such as Job Header, Copy Header or Copy Trailer.
/// </summary>
	public enum SeparatorPageTypeEnum 
	{
        /// <summary>
        /// No explicit values; JobHeader is 0, and reordering the members changes their integers.
        /// </summary>
        JobHeader,
        CopyHeader,
        CopyTrailer,
    }
}
