/*
 * Reports whether a print setting is enabled by asking the evaluator given to the constructor on
 * every call.
 */
using PrintSettingLibrary;

namespace PrintSettingBadges
{
	internal class PrintSettingEnabledChecker
	{
        private IPrintSettingEvaluator checker;

		public PrintSettingEnabledChecker(IPrintSettingEvaluator checker)
        {
            if (checker != null)
            {
                this.checker = checker;
            }
        }

		public bool IsEnabled()
		{
			return this.checker.IsEnabled();
		}
	}
}
