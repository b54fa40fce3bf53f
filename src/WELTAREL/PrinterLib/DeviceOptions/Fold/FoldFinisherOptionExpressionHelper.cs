/*
 * Builds a fold expression helper that passes only the long-edge getter to the base, with null for
 * the rest. It then adds the three flap-size getters under the lowercase keys "foldflapasize",
 * "foldflapbsize" and "foldflapcsize".
 */
using System;
using WELTAREL.PrinterLib.Utilities;
using PrintTicketLib.Device.PrintSettingsData;
using System.Xml.Serialization;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// Fold Expression Helper.
    /// </summary>
    public class FoldFinisherOptionExpressionHelper:BaseFinisherOptionExpressionHelper
    {
        private static readonly string foldFlapASizeVar = "FoldFlapASize".ToLowerInvariant();
        private static readonly string foldFlapBSizeVar = "FoldFlapBSize".ToLowerInvariant();
        private static readonly string foldFlapCSizeVar = "FoldFlapCSize".ToLowerInvariant();

        public FoldFinisherOptionExpressionHelper(GetValueDelegate longEdgeLength,
            GetValueDelegate flapASize, GetValueDelegate flapBSize, GetValueDelegate flapCSize)
            : base(null, longEdgeLength, null, null, null)
        {            
            // Add throws if the base has already registered one of these keys.
            this.VariableLookup.Add(foldFlapASizeVar, flapASize);
            this.VariableLookup.Add(foldFlapBSizeVar, flapBSize);
            this.VariableLookup.Add(foldFlapCSizeVar, flapCSize);
            
        }
    }
}
