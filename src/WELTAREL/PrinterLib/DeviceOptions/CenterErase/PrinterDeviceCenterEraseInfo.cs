namespace WELTAREL.PrinterLib.DeviceOptions.CenterErase
{
	/// <summary>
	/// Class for center erase
	/// </summary>
    public class PrinterDeviceCenterEraseInfo : IPrinterDeviceCenterEraseInfo
    {
        #region "Member Declarations"

        /// <summary>
        /// The device name is stored but is not exposed by any member of this class.
        /// </summary>
        private string centerEraseDeviceName;
        private int centerEraseWidth;

        #endregion "Member Declarations"

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="deviceName">Device name</param>
		/// <param name="centerEraseWidth">Center Erase Width</param>
        public PrinterDeviceCenterEraseInfo(string deviceName, int centerEraseWidth)
        {
            // The width is kept as given; no range check is made.
            this.centerEraseDeviceName = deviceName;
            this.centerEraseWidth = centerEraseWidth;
        }

        /// <summary>
        /// LibInfo CenterEraseWidth
        /// </summary>
        public int CenterEraseWidth
        {
            get { return this.centerEraseWidth; }
        }
    }
}
