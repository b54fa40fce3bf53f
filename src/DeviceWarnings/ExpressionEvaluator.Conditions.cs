using System;
using System.Collections.Generic;
using WELTAREL.PrintTicketLib.Settings;
using WELTAREL.DeviceSimulation.PrvCstChecker;
using PrintTicketLib.Device.PrintSettingsData;

namespace DeviceWarnings
{
    internal partial class ExpressionEvaluator
    {
        /// <summary>
        /// A print ticket condition: the page's value of the named feature compared with value.
        /// </summary>
        private bool EvaluatePrintTicketCondition(string name, string value, TokenTypes logicalOperator, IXpsPrintSettings pagePrintSettings)
        {
            PrintTicketValueChecker checker = new PrintTicketValueChecker(name, value, logicalOperator, pagePrintSettings);
            return checker.CheckPTValue();
        }

        /// <summary>
        /// A special condition: the feed direction of the page's paper, the page's paper size name,
        /// or whether the job mixes paper sizes (value True or False). Only Equals and NotEquals
        /// apply; an unknown name gives false.
        /// </summary>
        private bool EvaluateSpecialCondition(string name, string value, TokenTypes logicalOperator, IXpsPrintSettings pagePrintSettings)
        {
            string actual;
            if (name == FeedDirectionName)
            {
                return _specialsEvaluator.EvaluateFeedDirection(value, logicalOperator, pagePrintSettings);
            }
            else if (name == PaperSizeName)
            {
                PageMediaSizeData mediaSize;
                if (!pagePrintSettings.Get(out mediaSize) || mediaSize == null)
                {
                    return false;
                }
                actual = mediaSize.PageMediaSize;
            }
            else if (name == MixedPaperSizeName)
            {
                actual = _specialsEvaluator.CheckForMixedPaperSize().ToString();
            }
            else
            {
                return false;
            }

            switch (logicalOperator)
            {
                case TokenTypes.Operator_Equals:
                    return string.Equals(actual, value, StringComparison.OrdinalIgnoreCase);
                case TokenTypes.Operator_NotEquals:
                    return !string.Equals(actual, value, StringComparison.OrdinalIgnoreCase);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Combines the condition results with the queued operators: parentheses first, then And,
        /// then Or, left to right. A queue that is not such an expression (a missing operand or
        /// parenthesis, an operator where a result should be, tokens left over) throws a
        /// FormatException.
        /// </summary>
        private bool EvaluateTokenQueue(Queue<TokenTypes> tokenQueue)
        {
            bool result = EvaluateOr(tokenQueue);
            if (tokenQueue.Count > 0)
            {
                throw new FormatException(tokenQueue.Peek().ToString());
            }
            return result;
        }

        private bool EvaluateOr(Queue<TokenTypes> tokenQueue)
        {
            bool result = EvaluateAnd(tokenQueue);
            while (tokenQueue.Count > 0 && tokenQueue.Peek() == TokenTypes.Operator_Or)
            {
                tokenQueue.Dequeue();
                // Both sides are always taken from the queue, so it is consumed in order.
                bool right = EvaluateAnd(tokenQueue);
                result = result || right;
            }
            return result;
        }

        private bool EvaluateAnd(Queue<TokenTypes> tokenQueue)
        {
            bool result = EvaluateOperand(tokenQueue);
            while (tokenQueue.Count > 0 && tokenQueue.Peek() == TokenTypes.Operator_And)
            {
                tokenQueue.Dequeue();
                bool right = EvaluateOperand(tokenQueue);
                result = result && right;
            }
            return result;
        }

        private bool EvaluateOperand(Queue<TokenTypes> tokenQueue)
        {
            TokenTypes token = tokenQueue.Count > 0 ? tokenQueue.Dequeue() : TokenTypes.None;
            switch (token)
            {
                case TokenTypes.Boolean_True:
                    return true;
                case TokenTypes.Boolean_False:
                    return false;
                case TokenTypes.OpenParenthesis:
                    bool result = EvaluateOr(tokenQueue);
                    if (tokenQueue.Count == 0 || tokenQueue.Dequeue() != TokenTypes.CloseParenthesis)
                    {
                        throw new FormatException(TokenTypes.CloseParenthesis.ToString());
                    }
                    return result;
                default:
                    throw new FormatException(token.ToString());
            }
        }
    }
}
