/*
 * Center-erase warning kinds; FinisherNotFound is the only value defined.
 */
namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
	public enum ECenterEraseWarning
	{
		FinisherNotFound
	}
}
