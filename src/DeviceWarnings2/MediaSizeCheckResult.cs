/*
 * Outcome of a media size comparison: None, or the sizes differ.
 */
namespace DeviceWarnings2
{
	internal enum MediaSizeCheckResult
	{
		None,
		MediaSizeNotSame
	}
}
