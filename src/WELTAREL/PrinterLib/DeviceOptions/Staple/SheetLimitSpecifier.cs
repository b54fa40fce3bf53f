/*
 * Holds a fixed combination of media size, weight and type, which is set once in the constructor
 * and exposed only through getters. The constructor does no checks, so null values are stored as
 * given.
 */
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
	public class SheetLimitSpecifier
	{
		private PageMediaSizeData pageMediaSize;
		private JobMediaWeightData jobMediaWeight;
		private PageMediaTypeData pageMediaType;

		public PageMediaSizeData MediaSize
		{
			get { return this.pageMediaSize; }
		}

		public JobMediaWeightData MediaWeight
		{
			get { return this.jobMediaWeight; }
		}

		public PageMediaTypeData MediaType
		{
			get { return this.pageMediaType; }
		}

		public SheetLimitSpecifier(PageMediaSizeData mediaSize, JobMediaWeightData mediaWeight, PageMediaTypeData mediaType)
		{
			this.pageMediaSize = mediaSize;
			this.jobMediaWeight = mediaWeight;
			this.pageMediaType = mediaType;
		}
	}
}
