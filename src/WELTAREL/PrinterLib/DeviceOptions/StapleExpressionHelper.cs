/*
 * Extends the base finisher expression helper with four more named variables: a staple length and
 * three positions. Each variable is bound to a delegate that supplies its value. The five
 * dimension delegates shared with the base go to the base constructor first, and this constructor
 * then registers the extra names in VariableLookup.
 */
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.DeviceOptions
{
	public class StapleExpressionHelper : BaseFinisherOptionExpressionHelper
	{
		public StapleExpressionHelper(GetValueDelegate bindingEdgeLength, GetValueDelegate longEdgeLength, GetValueDelegate shortEdgeLength
			, GetValueDelegate paperWidth, GetValueDelegate paperHeight
			, GetValueDelegate stapleLength, GetValueDelegate positionA, GetValueDelegate positionB, GetValueDelegate positionC)
			: base(bindingEdgeLength, longEdgeLength, shortEdgeLength, paperWidth, paperHeight)
		{
			VariableLookup.Add(VARIABLENAME_STAPLE_LENGTH, stapleLength);
			VariableLookup.Add(VARIABLENAME_POSITION_A, positionA);
			VariableLookup.Add(VARIABLENAME_POSITION_B, positionB);
			VariableLookup.Add(VARIABLENAME_POSITION_C, positionC);
		}


		#region Implementation details

		/// <summary>
		/// These names come from ElementNames through static initialisers, which run before the
		/// first constructor call reads them.
		/// </summary>
		private static string VARIABLENAME_STAPLE_LENGTH = DevModeStructs.ElementNames.StapleLength();
		private static string VARIABLENAME_POSITION_A = DevModeStructs.ElementNames.PositionA();
		private static string VARIABLENAME_POSITION_B = DevModeStructs.ElementNames.PositionB();
		private static string VARIABLENAME_POSITION_C = DevModeStructs.ElementNames.PositionC();

		#endregion
	}
}
