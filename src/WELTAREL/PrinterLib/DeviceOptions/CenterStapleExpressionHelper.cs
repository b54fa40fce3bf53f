/*
 * Extends the staple expression helper so that expressions can also refer to the paper width. The
 * paper-width getter is stored under the lowercase key "paperwidth" in VariableLookup, next to
 * whatever the base constructor registers from the same getters.
 */
using System;
using WELTAREL.PrinterLib.Utilities;
using PrintTicketLib.Device.PrintSettingsData;
using System.Xml.Serialization;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions
{
    /// <summary>
    /// Represents Center Staple.
    /// </summary>
    public class CenterStapleExpressionHelper : StapleExpressionHelper
    {
        private static readonly string paperWidthVarName = "PaperWidth".ToLowerInvariant();
        public CenterStapleExpressionHelper(GetValueDelegate bindingEdgeLength, GetValueDelegate longEdgeLength, GetValueDelegate shortEdgeLength, GetValueDelegate paperWidth, GetValueDelegate paperHeight, 
            GetValueDelegate stapleLength, GetValueDelegate positionA,
            GetValueDelegate positionB, GetValueDelegate positionC)
            : base(bindingEdgeLength, longEdgeLength, shortEdgeLength, paperWidth, paperHeight, stapleLength, positionA, positionB, positionC)
        {
            // If the base already holds this key, its getter is replaced, because Dictionary.Add
            // would throw on a duplicate key.
            if (this.VariableLookup.ContainsKey(paperWidthVarName))
            {
                this.VariableLookup[paperWidthVarName] = paperWidth;
                return;
            }
            this.VariableLookup.Add(paperWidthVarName, paperWidth);
        }
    }
}
