/*
 * Builds the variable table for finisher expressions: five fixed lower-case names, each mapped to
 * a delegate that supplies its value. An evaluator adopts the table by having its VariableLookup
 * assigned from this one, as TwoFoldModeSettings does. Derived helpers add their own names to the
 * same dictionary after this constructor runs. Because Dictionary.Add throws on a duplicate key,
 * any added name must differ from these five. Null delegates are stored as given.
 */
using System.Collections.Generic;
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.DeviceOptions
{
	/// <summary>
	/// Helper class
	/// </summary>
	public class BaseFinisherOptionExpressionHelper
	{
		private static string KeyBindingEdgeLength = @"bindingedgelength";
		private static string KeyLongEdgeLength = @"longedgelength";
		private static string KeyShortEdgeLength = @"shortedgelength";
		private static string KeyPaperWidth = @"paperwidth";
		private static string KeyPaperHeight = @"paperheight";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bindingEdgeLength">GetValueDelegate</param>
		/// <param name="longEdgeLength">GetValueDelegate</param>
		/// <param name="shortEdgeLength">GetValueDelegate</param>
		/// <param name="paperWidth">GetValueDelegate</param>
		/// <param name="paperHeight">GetValueDelegate</param>
		public BaseFinisherOptionExpressionHelper(GetValueDelegate bindingEdgeLength, GetValueDelegate longEdgeLength,GetValueDelegate shortEdgeLength, GetValueDelegate paperWidth, GetValueDelegate paperHeight)
		{
			// A new dictionary per instance, so keys added by one derived helper never appear in
			// another helper's table.
			VariableLookup = new Dictionary<object, GetValueDelegate>();

			// add variables
			VariableLookup.Add(KeyBindingEdgeLength, bindingEdgeLength);
			VariableLookup.Add(KeyLongEdgeLength, longEdgeLength);
			VariableLookup.Add(KeyShortEdgeLength, shortEdgeLength);
			VariableLookup.Add(KeyPaperWidth, paperWidth);
			VariableLookup.Add(KeyPaperHeight, paperHeight);
		}

		/// <summary>
		/// Variable cache
		/// </summary>
		public Dictionary<object, GetValueDelegate> VariableLookup
		{
			get;
			set;
		}
	}
}
