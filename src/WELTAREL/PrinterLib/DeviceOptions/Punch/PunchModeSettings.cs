using WELTAREL.PrinterLib.Utilities;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
    /// <summary>
    /// This class contains comprehensive information regarding a specific punch mode requested by user.
    /// </summary>
    public class PunchModeSettings : IPunchModeSettings
    {
        private EPunchMode punchMode;
        private PunchDeviceSettings punchSettings;

        /// <summary>
        /// The default constructor for PunchModeSettings class
        /// </summary>
        public PunchModeSettings()
        {
        }

        /// <summary>
        /// Constructor that takes an EPunchMode as input.
        /// </summary>
        /// <param name="punchMode">The punch mode setting</param>
        public PunchModeSettings(EPunchMode punchMode)
        {
            this.punchMode = punchMode;
        }

        /// <summary>
        /// This property returns the punch mode for this setting.
        /// </summary>
        public EPunchMode PunchMode
        {
            get { return this.punchMode; }
        }

        /// <summary>
        /// This method returns the punch settings for the punch mode after evaluating the expressions.
        /// </summary>
        /// <param name="mediaSize">The size of the page to be punched.</param>
        /// <param name="bindingPos">Binding position origin selection, 0: Long Edge Top, 1: Short Edge Top, 2: Long Edge Left, 3:Short Edge Left</param>
        /// <returns>The evaluated punch settings.</returns>
        public PunchDeviceSettings GetPunchSettings(MediaSizeSetting mediaSize, BindingPositionEnum bindingPos)
        {
            // The copy is shallow: hole position and size objects are shared with the stored
            // settings, so writing Position and Diameter below also changes the stored settings
            // for later calls.
            PunchDeviceSettings result = new PunchDeviceSettings();
            result.PunchHolePositionA = punchSettings.PunchHolePositionA;
            result.PunchHolePointBList = punchSettings.PunchHolePointBList;
            result.PunchHoleSize = punchSettings.PunchHoleSize;
            result.PunchHolePositionC = punchSettings.PunchHolePositionC;

            // For long edge or short edge binding the binding side is the effective height; for
            // any other binding position it is the effective width.
            int bindingSideLength = 0;
            // decide the binding side
            if (bindingPos == BindingPositionEnum.Left || bindingPos == BindingPositionEnum.Right)
            {
                bindingSideLength = mediaSize.EffectiveMediaSizeHeightInMicrons;
            }
            else
            {
                bindingSideLength = mediaSize.EffectiveMediaSizeWidthInMicrons;
            }

            // The delegates below capture this evaluator and the binding side length, so they read
            // whatever the evaluator is at the time a variable is looked up.
            ExpressionEvaluatorLite eval = new ExpressionEvaluatorLite();
            
            PunchFinisherOptionExpressionHelper expressHelper = null;
            // With one B hole, every variable that refers to a B point evaluates that single
            // expression; with two or more, the first two delegates use the second expression and
            // the last uses the first.
            if (result.PunchHolePointBList.Count == 1)
            {
                expressHelper = new PunchFinisherOptionExpressionHelper(
                    delegate(object param) { return bindingSideLength; },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[0].PositionExpression); },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[0].PositionExpression); },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[0].PositionExpression); });
            }
            else if (result.PunchHolePointBList.Count > 1)
            {
                expressHelper = new PunchFinisherOptionExpressionHelper(
                    delegate(object param) { return bindingSideLength; },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[1].PositionExpression); },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[1].PositionExpression); },
                    delegate(object param) { return eval.Execute(punchSettings.PunchHolePointBList[0].PositionExpression); });
            }
            // With an empty B list no helper exists, so no expression is evaluated and the result
            // keeps the unevaluated positions and size.
            if (expressHelper != null)
            {
                // The lookup must be set before any Execute call that needs a variable, so this
                // line has to stay ahead of the evaluations.
                eval.VariableLookup = expressHelper.VariableLookup;

                result.PunchHolePositionA.Position = eval.Execute(result.PunchHolePositionA.PositionExpression);

                // Positions are written into the stored B list itself, which the result shares by
                // reference.
                foreach (PunchHolePosition pos in punchSettings.PunchHolePointBList)
                {
                    pos.Position = eval.Execute(pos.PositionExpression);
                }

                result.PunchHolePositionC.Position = eval.Execute(result.PunchHolePositionC.PositionExpression);
                // The diameter is evaluated last and after all positions, with the same variable
                // lookup.
                result.PunchHoleSize.Diameter = eval.Execute(result.PunchHoleSize.DiameterExpression);
            }

            return result;
        }

        /// <summary>
        /// This method is used to initialize some private data members.
        /// </summary>
        /// <param name="punchSettings">A PunchSettings structure for the class.</param>
        public void SetPunchModeSettings(PunchDeviceSettings punchSettings)
        {
            this.punchSettings = punchSettings;
        }
    }
}
