namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// The type of cover such as Front Cover Print, Front Cover Blank, Back Cover Print, and Back Cover Blank
    /// </summary>
	public enum CoverTypeEnum 
	{
        /// <summary>
        /// No explicit values; reordering the members changes their integer values.
        /// </summary>
        FrontCoverPrint,
        FrontCoverBlank,
        BackCoverPrint,
        BackCoverBlank,
        /// <summary>
        /// A front or back cover whose print mode is not told, a back cover, and covers on both
        /// sides.
        /// </summary>
        FrontCover,
        BackCover,
        Back,
        Both
	}
}
