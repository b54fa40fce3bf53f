/*
 * Holds one punch-hole size: a diameter expression string, a numeric diameter and an error margin.
 * The three properties are independent, so setting DiameterExpression does not change Diameter.
 */
namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
	/// <summary>
	/// PunchHoleSize
	/// </summary>
	public class PunchHoleSize
	{
		string diameterExpression1;
		double diameter1;
		ulong diameterErrorMargin1;
		
		/// <summary>
		/// DiameterExpression
		/// </summary>
		public string DiameterExpression
		{
			get
			{
				return diameterExpression1;
			}
			set
			{
				diameterExpression1 = value;
			}
		}
		
		/// <summary>
		/// Diameter
		/// </summary>
		public double Diameter
		{
			get
			{
				return diameter1;
			}
			set
			{
				diameter1 = value;
			}
		}

		/// <summary>
		/// DiameterErrorMargin
		/// </summary>
		public ulong DiameterErrorMargin
		{
			get
			{
				return diameterErrorMargin1;
			}
			set
			{
				diameterErrorMargin1 = value;
			}
		}
	}
}
