/*
 * Extends the base variable table with three hole-position names. Only the binding-edge-length
 * delegate is forwarded, so the base's other four names are present but map to null. The new names
 * must stay distinct from the base's five, or Add throws.
 */
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
	/// <summary>
	/// Helper class for Punch calculation
	/// </summary>
	public class PunchFinisherOptionExpressionHelper : BaseFinisherOptionExpressionHelper
	{
		private static string KeyHoleBPosition = "holebposition";
		private static string KeyHoleB1Position = "holeb1position";
		private static string KeyHoleB2Position = "holeb2position";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bindingEdgeLength">GetValueDelegate</param>
		/// <param name="holeBPosition">GetValueDelegate</param>
		/// <param name="holeB1Position">GetValueDelegate</param>
		/// <param name="holeB2Position">GetValueDelegate</param>
		public PunchFinisherOptionExpressionHelper(GetValueDelegate bindingEdgeLength, GetValueDelegate holeBPosition, GetValueDelegate holeB1Position, GetValueDelegate holeB2Position)
			: base(bindingEdgeLength, null, null, null, null)
		{
			// Runs after the base constructor, so VariableLookup already holds the five base keys.
			VariableLookup.Add(KeyHoleBPosition, holeBPosition);
			VariableLookup.Add(KeyHoleB1Position, holeB1Position);
			VariableLookup.Add(KeyHoleB2Position, holeB2Position);
		}
	}
}
