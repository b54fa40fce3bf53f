/*
 * Splits a condition expression into tokens, one call at a time, and strips a leading namespace
 * from token text. GetNextToken drops leading spaces and tries each entry of the pattern table
 * against the start of the text, taking the first one that matches. It returns the token, its type
 * and the text after it, so a caller can feed remainingExpression into the next call. The fixed
 * table of resource patterns is the only state the class keeps.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using WELTAREL.DeviceSimulation.PrvCstChecker;

using Properties = WELTAREL.DeviceSimulation.Properties;

namespace DeviceWarnings
{
    internal class TokenParser
    {
        /// <summary>
        /// Name, special and quoted-string entries are used as regular expressions; every other
        /// entry is compared as literal text. The scan stops at the first hit, so when two entries
        /// can match the same start, the one enumerated first wins.
        /// </summary>
        private Dictionary<TokenTypes, string> regexPatterns = new Dictionary<TokenTypes, string>()
            {
                {TokenTypes.OpenParenthesis, Properties.Resources.Regex_OpenParenthesis},
                {TokenTypes.CloseParenthesis, Properties.Resources.Regex_CloseParenthesis},
                {TokenTypes.PTNameOrValue, Properties.Resources.Regex_PTNameOrValue },
                {TokenTypes.SpecialNameOrValue, Properties.Resources.Regex_SpecialNameOrValue },
                {TokenTypes.QuotedString, Properties.Resources.Regex_QuotedString},
                
                {TokenTypes.Operator_NotEquals, Properties.Resources.Regex_OP_NotEquals},
                {TokenTypes.Operator_EqualOrLessThan, Properties.Resources.Regex_OP_EqualOrLessThan},
                {TokenTypes.Operator_LessThanOrEqual, Properties.Resources.Regex_OP_LessThanOrEqual},
                {TokenTypes.Operator_GreaterThanOrEqual, Properties.Resources.Regex_OP_GreaterThanOrEqual},
                {TokenTypes.Operator_EqualOrGreaterThan, Properties.Resources.Regex_OP_EqualOrGreaterThan},
                
                {TokenTypes.Operator_And, Properties.Resources.Regex_OP_And},
                {TokenTypes.Operator_Or, Properties.Resources.Regex_OP_Or},
                
                {TokenTypes.Operator_Equals, Properties.Resources.Regex_OP_Equals},
                {TokenTypes.Operator_LessThan, Properties.Resources.Regex_OP_LessThan},
                {TokenTypes.Operator_GreaterThan, Properties.Resources.Regex_OP_GreaterThan}
            };

        public TokenParser()
        {

        }

        /// <summary>
        /// A prefix matched by the resource pattern is removed only when the match begins at the
        /// first character; otherwise the input comes back unchanged. A null input makes
        /// Regex.Match throw ArgumentNullException.
        /// </summary>
        public static string StripNamespace(string tokenString)
        {
            string temp = tokenString;
            Match m = Regex.Match(tokenString, Properties.Resources.RegexMatch_NameSpaceRemoval);
            if (m.Success && m.Index == 0)
            {
                temp = tokenString.Substring(m.Index + m.Length);
            }
            return temp;
        }

        /// <summary>
        /// Empty input leaves the outputs as an empty remainder, an empty token and None. When no
        /// entry matches, the token stays empty, the type stays None and the remainder is the input
        /// without its leading spaces.
        /// </summary>
        public void GetNextToken(string expression, out string remainingExpression, out string token, out TokenTypes tokenType)
        {
            remainingExpression = "";
            token = "";
            tokenType = TokenTypes.None;

            if (expression.Length > 0)
            {
                // Only the space character is trimmed; tabs and other whitespace stay and must be
                // matched by a pattern.
                while (expression.Length > 0 && expression[0].Equals(' '))
                {
                    expression = expression.TrimStart(' ');
                }

                foreach (var item in regexPatterns)
                {
                    bool found = false;
                    // Regex.Match returns the leftmost match, so checking Index 0 accepts these
                    // patterns only when they match at the very start.
                    if (item.Key == TokenTypes.PTNameOrValue || item.Key == TokenTypes.SpecialNameOrValue || item.Key == TokenTypes.QuotedString)
                    {
                        Match result = Regex.Match(expression, item.Value);
                        if (result != null && result.Index == 0 && result.Success)
                        {
                            found = true;
                            token = result.Value;
                        }
                    }
                    else
                    {
                        found = expression.StartsWith(item.Value);
                        if (found)
                        {
                            token = item.Value;
                        }
                    }
                        
                    if (found)
                    {
                        tokenType = item.Key;
                        break;
                    }
                }

                // With 7 characters of trimmed text and a 3-character token, the remainder is the
                // last 4 characters; spaces after the token are left for the next call to trim.
                remainingExpression = expression.Substring(token.Length);
            }
        }
    }
}
