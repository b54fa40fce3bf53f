/*
 * Token kinds: parentheses, And/Or, eight comparison operators including both spellings of the
 * or-equal forms, names or values, quoted strings, booleans and None.
 */
namespace WELTAREL.DeviceSimulation.PrvCstChecker
{
	public enum TokenTypes
	{
		OpenParenthesis,
		CloseParenthesis,
		Operator_And,
		Operator_Or,
		Operator_Equals,
		Operator_NotEquals,
		Operator_LessThan,
		Operator_GreaterThan,
		Operator_EqualOrLessThan,
		Operator_LessThanOrEqual,
		Operator_GreaterThanOrEqual,
		Operator_EqualOrGreaterThan,
		PTNameOrValue,
		SpecialNameOrValue,
		QuotedString,
		None,
		Boolean_True,
		Boolean_False
	}
}
