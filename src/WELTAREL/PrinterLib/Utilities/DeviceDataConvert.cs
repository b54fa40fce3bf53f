using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Customize;

namespace WELTAREL.PrinterLib.Utilities
{
	/// <summary>
	/// Data Convert class
	/// </summary>
	public static class DeviceDataConvert
	{
		/// <summary>
		/// Convert SupportedFeedDirection of printer device data to
		/// EPaperFeedDirection of Preview document
		/// </summary>
		public static EPaperFeedDirection ToPreviewDocumentSetting(
			SupportedFeedDirection feedDirection)
		{
			// Any value other than LEF or SEF falls back to short edge feed.
			switch (feedDirection)
			{
				case SupportedFeedDirection.LEF:
					return EPaperFeedDirection.LongEdgeFeed;

				case SupportedFeedDirection.SEF:
					return EPaperFeedDirection.ShortEdgeFeed;

				default:
					return EPaperFeedDirection.ShortEdgeFeed;
			}
		}
	}
}
