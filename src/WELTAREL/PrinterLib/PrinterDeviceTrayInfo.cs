using WELTAREL.PrinterLib;
using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib
{
	/// <summary>
	/// "PrinterDeviceTrayInfo" class
	/// </summary>
	public class PrinterDeviceTrayInfo : IPrinterDeviceTrayInfo
	{
		/// <summary>
		/// Plain data holder for a tray; any field may be null when the parameterless constructor
		/// is used and nothing sets it afterwards.
		/// </summary>
		private string trayName;
		private PageMediaSizeData mediaSize;
		private PageMediaTypeData mediaType;
		private JobMediaWeightData mediaWeight;
		private JobMediaColorData mediaColor;
		private JobMediaPrePunchedData mediaPrePunched;
		private JobFeedDirectionData feedDirection;

		/// <summary>
		/// Constructor for "PrinterDeviceTrayInfo" class
		/// </summary>
		/// <param name="trayName">Tray Name</param>
		/// <param name="mediaSize">PageMediaSize</param>
		/// <param name="mediaType">PageMediaType</param>
		/// <param name="mediaWeight">JobMediaWeight</param>
		/// <param name="mediaColor">JobMediaColor</param>
		/// <param name="mediaPrePunched">JobMediaPrePunched</param>
		/// <param name="feedDirection">JobFeedDirection</param>
		public PrinterDeviceTrayInfo(string trayName, PageMediaSizeData mediaSize, PageMediaTypeData mediaType, JobMediaWeightData mediaWeight, JobMediaColorData mediaColor, JobMediaPrePunchedData mediaPrePunched, JobFeedDirectionData feedDirection)
		{
			this.trayName = trayName;
			this.mediaSize = mediaSize;
			this.mediaType = mediaType;
			this.mediaWeight = mediaWeight;
			this.mediaColor = mediaColor;
			this.mediaPrePunched = mediaPrePunched;
			this.feedDirection = feedDirection;
		}

		/// <summary>
		/// Constructor for "PrinterDeviceTrayInfo" class
		/// </summary>
		public PrinterDeviceTrayInfo()
		{
		}
		/// <summary>
		/// LibInfo TrayName
		/// </summary>
		public string TrayName
		{
			get { return trayName; }
			set { trayName = value; }
		}

		/// <summary>
		/// LibInfo MediaSize
		/// </summary>
		public PageMediaSizeData MediaSize
		{
			get { return mediaSize; }
			set { mediaSize = value; }
		}

		/// <summary>
		/// LibInfo MediaType
		/// </summary>
		public PageMediaTypeData MediaType
		{
			get { return mediaType; }
			set { mediaType = value; }
		}

		/// <summary>
		/// LibInfo MediaWeight
		/// </summary>
		public JobMediaWeightData MediaWeight
		{
			get { return mediaWeight; }
			set { mediaWeight = value; }
		}

		/// <summary>
		/// LibInfo MediaColor
		/// </summary>
		public JobMediaColorData MediaColor
		{
			get { return mediaColor; }
			set { mediaColor = value; }
		}

		/// <summary>
		/// LibInfo MediaPrePunched
		/// </summary>
		public JobMediaPrePunchedData MediaPrePunched
		{
			get { return mediaPrePunched; }
			set { mediaPrePunched = value; }
		}

		/// <summary>
		/// LibInfo FeedDirection
		/// </summary>
		public JobFeedDirectionData FeedDirection
		{
			get { return feedDirection; }
			set { feedDirection = value; }
		}
	}
}
