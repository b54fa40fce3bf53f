/*
 * Three text orientations, implicitly numbered Normal 0, Flipped 1, Vertical 2.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public enum TextOrientationEnum
	{
		Normal,
		Flipped,
		Vertical
	}
}
