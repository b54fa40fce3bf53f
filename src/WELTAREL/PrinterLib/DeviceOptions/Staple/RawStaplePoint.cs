/*
 * Pairs a raw staple value string with an error margin, both set only through the constructor.
 */
namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
	public struct RawStaplePoint
	{
        public string RawValue { get; private set; }

        public double ErrorMargin { get; private set; }

		public RawStaplePoint (string rawValue, double errorMargin) : this()
        {
            RawValue = rawValue;
            this.ErrorMargin = errorMargin;
        }
	}
}
