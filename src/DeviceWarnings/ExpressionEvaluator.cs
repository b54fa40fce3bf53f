/*
 * Evaluates a condition expression against one page's print settings. It reads the expression with
 * TokenParser and turns each name, operator and value condition into a single Boolean token. The
 * resulting token queue then goes to EvaluateTokenQueue, which combines it into the result. Print
 * ticket names are checked by EvaluatePrintTicketCondition and special names by
 * EvaluateSpecialCondition; all other tokens enter the queue unchanged.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PrintTicketLib.Settings;
using WELTAREL.DeviceSimulation.PrvCstChecker;

namespace DeviceWarnings
{
    internal partial class ExpressionEvaluator
    {
        private const string FeedDirectionName = "FeedDirection";
        private const string PaperSizeName = "PaperSize";
        private const string MixedPaperSizeName = "MixedPaperSize";

        private IXpsPrintSettings _pagePrintSettings;
        private PageSizeEvaluator _specialsEvaluator;

        /// <summary>
        /// The page settings passed in here are the settings that Evaluate tests every condition
        /// against.
        /// </summary>
        public ExpressionEvaluator(IXpsPrintSettings pagePrintSettings, PageSizeEvaluator specialsEvaluator)
        {
            _pagePrintSettings = pagePrintSettings;
            _specialsEvaluator = specialsEvaluator;
        }

        /// <summary>
        /// Evaluates a condition expression against the page print settings
        /// </summary>
        public bool Evaluate(string expression)
        {
            bool result = false;
            Queue<TokenTypes> resultQueue = new Queue<TokenTypes>();
            TokenParser parser = new TokenParser();
            string remaining = expression;
            string token;
            TokenTypes tokenType;

            // Each pass reads one token from the front of remaining, but a condition uses up three
            // tokens in one pass. Example: the tokens [name][op][value][X][name][op][value] leave
            // the queue as [True][X][False] when only the first condition holds.
            do
            {
                parser.GetNextToken(remaining, out remaining, out token, out tokenType);

                switch (tokenType)
                {
                    case TokenTypes.PTNameOrValue:
                        {
                            string name = token;
                            TokenTypes operatorType;
                            parser.GetNextToken(remaining, out remaining, out token, out operatorType);
                            // tokenType now holds the value token's type. If the expression ends
                            // where a value was expected, that None stops the do-while after this
                            // condition has been queued.
                            parser.GetNextToken(remaining, out remaining, out token, out tokenType);
                            string value = token;

                            //remove the quotes of a quoted value
                            if (tokenType == TokenTypes.QuotedString)
                            {
                                // Trim strips every leading and trailing quote character, so a
                                // value written as "A4" is compared as A4.
                                value = value.Trim(new char[] { '"' });
                            }

                            if (EvaluatePrintTicketCondition(name, value, operatorType, _pagePrintSettings))
                            {
                                resultQueue.Enqueue(TokenTypes.Boolean_True);
                            }
                            else
                            {
                                resultQueue.Enqueue(TokenTypes.Boolean_False);
                            }
                            break;
                        }
                    case TokenTypes.SpecialNameOrValue:
                        {
                            string name = token;
                            TokenTypes operatorType;
                            parser.GetNextToken(remaining, out remaining, out token, out operatorType);
                            // Unlike the print ticket branch, this branch passes quoted values on
                            // with their quotes.
                            parser.GetNextToken(remaining, out remaining, out token, out tokenType);
                            string value = token;

                            if (EvaluateSpecialCondition(name, value, operatorType, _pagePrintSettings))
                            {
                                resultQueue.Enqueue(TokenTypes.Boolean_True);
                            }
                            else
                            {
                                resultQueue.Enqueue(TokenTypes.Boolean_False);
                            }
                            break;
                        }
                    // None marks the end of the input; it is not queued, and it ends the loop.
                    case TokenTypes.None:
                        break;
                    default:
                        // Operators and other non-condition tokens keep their position in the
                        // queue, so EvaluateTokenQueue can combine the Boolean results around
                        // them.
                        resultQueue.Enqueue(tokenType);
                        break;
                }
            } while (tokenType != TokenTypes.None);

            result = EvaluateTokenQueue(resultQueue);
            return result;
        }
    }
}
