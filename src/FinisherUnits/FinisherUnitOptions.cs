namespace FinisherUnits
{
	internal class FinisherUnitOptions : WELTAREL.PrinterLib.DeviceOptions.IDeviceFinisherOptions
	{
		int inTrayUnit;
		int outTrayUnit;
		int punchKit;
		int saddleKit;
		int coverSheetUnit;
		int zFoldUnit;

		/// <summary>
		/// InTray
		/// </summary>
		public int InTrayUnit
		{
			get
			{
				return inTrayUnit;
			}
		}

		/// <summary>		
		/// OutTray
		/// </summary>
		public int OutTrayUnit
		{
			get
			{
				return outTrayUnit;
			}
		}

		/// <summary>		
		/// PunchKit
		/// </summary>
		public int PunchKit
		{
			get
			{
				return punchKit;
			}
		}

		/// <summary>
		/// Saddle Stitcher
		/// </summary>
		public int SaddleKit
		{
			get
			{
				return saddleKit;
			}
		}

		/// <summary>		
		/// Cover sheet unit
		/// </summary>
		public int CoverSheetUnit
		{
			get
			{
				return coverSheetUnit;
			}
		}

		/// <summary>		
		/// ZFold unit
		/// </summary>
		public int ZFoldUnit
		{
			get
			{
				return zFoldUnit;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FinisherUnitOptions(int inTray, int outTray, int punchKit, int saddleKit, int coverSheet, int zFold)
		{
			this.inTrayUnit = inTray;
			this.outTrayUnit = outTray;
			this.punchKit = punchKit;
			this.saddleKit = saddleKit;
			this.coverSheetUnit = coverSheet;
			this.zFoldUnit = zFold;
		}
	}
}
