/*
 * Two sort modes with implicit values: Uncollated is 0, Collated 1.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public enum SortEnum
	{
		Uncollated,
		Collated
	}
}
