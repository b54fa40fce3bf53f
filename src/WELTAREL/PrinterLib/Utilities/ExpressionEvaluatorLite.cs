/*
 * Evaluates arithmetic with +, -, *, / and parentheses over numbers and variables written as
 * $(name), whose values come from getter delegates in VariableLookup. Execute strips spaces,
 * substitutes the variable values and splits the text into tokens. ParseTokens turns those into
 * Token values with precedences, ReorderTokens rearranges the array in place into postfix order,
 * and Evaluate runs it on a stack. TryExecute wraps Execute and turns any exception into a false
 * result.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace WELTAREL.PrinterLib.Utilities
{
	/// <summary>
	/// Represents the Expression Evaluator Class.
	/// </summary>
	public class ExpressionEvaluatorLite
	{
		/// <summary>
		/// Represents the Variable Lookup Dictionary.
		/// </summary>
        public Dictionary<object, GetValueDelegate> VariableLookup
		{
			// This class never creates the lookup, so it must be assigned before Execute reaches a
			// $ variable; otherwise ContainsKey is called on null.
			get;
			set;
		}

        /// <summary>
        /// This routine executes the given expression and returns the result as a double value.
        /// </summary>
        /// <param name="Expression"></param>
		public double Execute(string Expression)
		{
			string tempExpression;
			StringBuilder sbTokens;
			StringBuilder sbVars;
			bool inVariable;
			string variableValue;
			Token[] strTokens;
			double result;

			// A null or empty expression yields 0 without any evaluation.
			if (string.IsNullOrEmpty(Expression))
				return 0;

			try
			{
				// An unbalanced expression returns 0 instead of throwing, so TryExecute reports
				// success with 0 in that case.
				ValidateExpressionForParentheses(Expression);
			}
			catch (FormatException exception)
			{
                System.Console.WriteLine(exception.Message + "Expression: ");
				return 0;
			}

			// Spaces are removed before scanning, so "2 * 3" and "2*3" give the same tokens, and
			// variable names cannot contain spaces.
			tempExpression = Expression.Replace(" ", "");
		    sbTokens = new StringBuilder();
			sbVars = new StringBuilder();
			inVariable = false;

			foreach (char item in tempExpression)
			{
				if (inVariable)
				{
					sbVars.Append(item);
					if (item == ')')
					{
						// The capture begins with the character after '$' and ends at the first
						// ')'. Dropping the first and last characters turns "(Width)" into the key
						// "Width".
						variableValue = sbVars.ToString().Substring(1, sbVars.Length - 2);
						if (!this.VariableLookup.ContainsKey(variableValue))
						{
                            // This exception is not caught by Execute; only TryExecute turns it
                            // into a false result.
                            throw new Exception("Invalid Argument: Variable- " + variableValue + " not defined in the lookup.");
						}
						// The delegate's value goes in as one number token, including when it is
						// negative or written with an exponent.
						sbTokens.Append(this.VariableLookup[variableValue](null));
						sbVars = new StringBuilder();
						inVariable = false;
					}
					continue;
				}
				switch (item)
				{
					case '$':
						inVariable = true;
						continue;

					case '(':
					case ')':
					case '*':
					case '+':
					case '-':
					case '/':
						// Padding every operator with spaces lets the later split separate it from
						// neighbouring numbers, so "2*3.5" becomes "2 * 3.5".
						sbTokens.Append(' ');
						sbTokens.Append(item);
						sbTokens.Append(' ');
						break;
					default:
						sbTokens.Append(item);
						break;
				}
			}
            // Double spaces are collapsed and empty entries dropped before parsing. The array is
            // reordered to postfix in place and then evaluated.
            strTokens = ParseTokens(sbTokens.ToString().Replace("  ", " ").Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries));
            ReorderTokens(strTokens);
            result = Evaluate(strTokens);
			return result;
		}

        /// <summary>
        /// This routine will return true if the given expression can be evaluated.
        /// This routine wraps the Execute routine
        /// </summary>
        /// <param name="Expression"></param>
        /// <param name="Result"></param>
        /// <returns></returns>
        public bool TryExecute(string Expression, out double Result)
        {
            try
            {
                Result = this.Execute(Expression);
            }
            catch (Exception)
            {
                // -1 is only a placeholder; callers must rely on the returned flag, because -1 can
                // also be a genuine result.
                Result = -1;
                return false;
            }


            return true;
        }
        /// <summary>
        /// Evaluates the Token array.
        /// </summary>
        /// <param name="tokens"></param>
        /// <returns></returns>
		private double Evaluate(Token[] tokens)
		{
			// Operands are pushed and each operator pops two values. Parenthesis tokens, which
			// ReorderTokens leaves in the array, are skipped.
			Stack<double> stack = new Stack<double>();

			double secondOperand;
			double firstOperand;
			double dividend;
			double divisor;

			foreach (Token t in tokens)
			{
				switch (t.Operator)
				{
					case '(':
					case ')':
						break;

					case '+':
						stack.Push(stack.Pop() + stack.Pop());
						break;

					case '-':
						// The right operand is popped first, so the postfix sequence 8 2 - gives
						// 6, not -4; division follows the same order.
						secondOperand = stack.Pop();
						firstOperand = stack.Pop();
						stack.Push(firstOperand - secondOperand);
						break;

					case '*':
                        stack.Push(stack.Pop() * stack.Pop());
						break;

					case '/':
						divisor = stack.Pop();
						dividend = stack.Pop();
						// Division follows double rules, so a zero divisor gives Infinity or NaN
						// rather than an exception.
						stack.Push(dividend / divisor);
						break;

					default:
						stack.Push(t.Operand);
						break;
				}
			}

			// The value on top of the stack at the end is the result; an empty stack throws
			// InvalidOperationException, which TryExecute catches.
			double result = stack.Pop();
			return result;
		}

        /// <summary>
        /// Reorders the Token array. (BODMAS Rule Followed)
        /// </summary>
        /// <param name="tokens"></param>
        private void ReorderTokens(Token[] tokens)
        {
            // An operator whose precedence number is higher than its right neighbour's is moved
            // rightward. For example, 2 + 3 * 4 becomes 2 3 4 * +, which Evaluate turns into 14.
            for (int i = 0; i < tokens.Length - 1; i++)
            {
                if (tokens[i].Precedence > tokens[i + 1].Precedence)
                {
                    // k counts the '(' tokens the moving operator has passed, and while it is
                    // positive the operator keeps moving. It therefore jumps a whole group, so 2 *
                    // ( 3 + 4 ) ends as 2 ( 3 4 + * ).
                    for (int j = i, k = 0; j < tokens.Length - 1 && (k > 0 || tokens[j].Precedence > tokens[j + 1].Precedence); j++)
                    {
                        Token temp = tokens[j];
                        tokens[j] = tokens[j + 1];
                        tokens[j + 1] = temp;
                        k += (tokens[j].Operator == '(') ? 1 : 0;
                        k -= (tokens[j].Operator == ')') ? 1 : 0;
                    }
                    // The step back rechecks the same position after the swaps have changed it.
                    i--;
                }
            }
        }
        /// <summary>
        /// This routine parses the string array into Token array.
        /// </summary>
        /// <param name="strTokens"></param>
        /// <returns></returns>
        private Token[] ParseTokens(string[] strTokens)
        {
            Token[] tokens = new Token[strTokens.Length];
            int count = 0;
            foreach (string s in strTokens)
            {
                Token token = new Token();
                switch (s)
                {
                    // Smaller precedence numbers bind tighter in ReorderTokens: operands 0, * and
                    // / 1, + and - 2, with '(' at -1 and ')' at 3.
                    case "+":
                    case "-":
                        token.Operator = s[0];
                        token.Precedence = 2;
                        break;
                    case "*":
                    case "/":
                        token.Operator = s[0];
                        token.Precedence = 1;
                        break;
                    case "(":
                        token.Operator = s[0];
                        token.Precedence = -1;
                        break;
                    case ")":
                        token.Operator = s[0];
                        token.Precedence = 3;
                        break;
                    default:
                        // Any other text must parse as a double using the current culture's number
                        // format; otherwise an ArgumentException is thrown.
                        if (!(double.TryParse(s, out token.Operand)))
                        {
                            throw new ArgumentException("Invalid Argument: provided value cannot be evaluated.Value: " + s);
                        }
                        token.Precedence = 0;
                        break;
                }
                tokens[count++] = token;
            }
            return tokens;
        }

        /// <summary>
        /// Validates the expression for correct number of parentheses.
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns>String.Empty.
        /// If the expression is invalid exception will be thrown.
        /// </returns>
        /// <exception>
        /// Exceptions: FormatException
        /// </exception>
        private string ValidateExpressionForParentheses(string Expression)
        {
            // Counts the net number of open parentheses; only the totals are compared, not their
            // order.
            double count = 0;
            foreach (char c in Expression)
            {
                if (c == '(')
                {
                    count++;
                }
                else if (c == ')')
                {
                    count--;
                }
            }
            if (count != 0)
            {
                throw new FormatException("Exception: Invalid Format of String.");
            }
            return String.Empty;
        }
	}

    /// <summary>
    /// Operator keeps its default '\0' for number tokens, and ToString uses that to choose between
    /// printing the operator and printing the operand.
    /// </summary>
    public struct Token
    {
        public char Operator;
        public double Operand;
        public int Precedence;
        public override string ToString()
        {
            if (this.Operator != '\0')
                return this.Operator.ToString();
            else
                return this.Operand.ToString();
        }
    }


}
