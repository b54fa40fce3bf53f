using PrintTicketLib.Device.PrintSettingsData;

namespace SheetLimits
{
	internal class ZFoldCapability
	{
		PageMediaTypeData sheetType;
		ulong minSupportedEdgeLength;
		ulong maxSupportedEdgeLength;
		int maxSheetCount;
		bool zFoldON;

		/// <summary>
		/// Sheet type
		/// </summary>
		public PageMediaTypeData SheetType
		{
			get
			{
				return sheetType;
			}
		}

		/// <summary>
		/// Minimum supported edge length of a sheet
		/// Unit in millimicron
		/// </summary>
		public ulong MinSupportedEdgeLength
		{
			get
			{
				return minSupportedEdgeLength;
			}
		}

		/// <summary>
		/// Maximum supported edge length of a sheet
		/// Unit in millimicron
		/// </summary>
		public ulong MaxSupportedEdgeLength
		{
			get
			{
				return maxSupportedEdgeLength;
            }
		}
			
		/// <summary>
		/// Max supported sheet count per tray
		/// </summary>
		public int MaxSheetCount
		{
			get
			{
				return maxSheetCount;
			}
		}

        /// <summary>
        /// ZFoldON
        /// </summary>
        public bool ZFoldON
        {
            get
            {
                return zFoldON;
            }
        }
		
		/// <summary>
		/// Constructor
		/// </summary>
        public ZFoldCapability(PageMediaTypeData sheetType, ulong minSupportedEdgeLength, ulong maxSupportedEdgeLength, int maxSheetCount)
        {
            this.sheetType = sheetType;
            this.minSupportedEdgeLength = minSupportedEdgeLength;
            this.maxSupportedEdgeLength = maxSupportedEdgeLength;
            this.maxSheetCount = maxSheetCount;
            // The four-argument constructor always leaves zFoldON false.
            this.zFoldON = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sheetType">sheetType</param>
        /// <param name="minSupportedEdgeLength">minSupportedEdgeLength</param>
        /// <param name="maxSupportedEdgeLength">maxSupportedEdgeLength</param>
        /// <param name="maxSheetCount">maxSheetCount</param>
        /// <param name="zFoldON">zFoldON</param>
        public ZFoldCapability(PageMediaTypeData sheetType, ulong minSupportedEdgeLength, ulong maxSupportedEdgeLength, int maxSheetCount, bool zFoldON)
        {
            this.sheetType = sheetType;
            this.minSupportedEdgeLength = minSupportedEdgeLength;
            this.maxSupportedEdgeLength = maxSupportedEdgeLength;
            this.maxSheetCount = maxSheetCount;
            this.zFoldON = zFoldON;
        }
	}
}
