/*
 * Reads and writes a scaling setting as two ticket parts. One is a feature whose option names the
 * scaling mode and whose nested scale feature holds a scored property referencing a parameter. The
 * other is a parameter init node carrying the integer scale value. Set calls Delete first, so each
 * part appears only once after appending.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    public class KMScalingPthndlr : PTHandler, IPrintTicketHandler<KMScalingData>
    {
        public KMScalingPthndlr(System.Xml.XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref KMScalingData data)
        {
            data.ScalingOption = GetScalingOption();
            data.ScaleValue = GetScaleValue();
        }

        public void Set(ref KMScalingData data)
        {
            Delete();

            System.Xml.XmlElement scalingFNode = SetScalingOption(data.ScalingOption);
            System.Xml.XmlElement scalingValueFNode = SetScaleValue(data.ScaleValue);

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, scalingFNode);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, scalingValueFNode);
        }

        public void Delete()
        {
            DeleteFeature(KMScalingSchema.SCALING_FEATURE);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, 
                KMScalingSchema.SCALING_PARAM_INIT);
        }

        private KMScalingSchema.EScalingOption GetScalingOption()
        {
            var result = KMScalingSchema.EScalingOption.EScalingOptionMin;
            string scalingMode;
            GetFeatureOptionValue(KMScalingSchema.SCALING_FEATURE, out scalingMode);
            StripNamespacePrefix(ref scalingMode);

            // Only the first two option names are compared; a mode that is missing or matches
            // neither leaves the Min value.
            for (int index = 0; index < 2; index++)
            {
                if (scalingMode == KMScalingSchema.SCALING_OPTIONS[index])
                {
                    var tmp = (KMScalingSchema.EScalingOption)index;
                    result = tmp;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads from the scored property of the scale feature, the same property that
        /// SetScalingOption links to the parameter.
        /// </summary>
        private int GetScaleValue()
        {
            int resolutionXDPI = 100; //default value
            // ScalingScored
            GetDevmodeInt(KMScalingSchema.SCALING_SCALE_FEATURE,
                    KMScalingSchema.SCALING_SCORED_PROPERTY, out resolutionXDPI);
            
            return resolutionXDPI;
        }

        private System.Xml.XmlElement SetScalingOption(KMScalingSchema.EScalingOption scalingMode)
        {
            System.Xml.XmlElement fNode, oNode;
            // The enum value indexes SCALING_OPTIONS directly, so it must lie within that array.
            CreateDevmodeNamedFeature(KMScalingSchema.SCALING_FEATURE, KMScalingSchema.SCALING_OPTIONS[(int)scalingMode], out fNode, out oNode);

            System.Xml.XmlElement sFNode, sONode;
            CreateDevmodeFeatureElements(KMScalingSchema.SCALING_SCALE_FEATURE, out sFNode, out sONode);

            // Now add the scored property node and its parameter child
            System.Xml.XmlElement scoredNode;
            CreateNamedElement(KMScalingSchema.SCALING_SCORED_PROPERTY, out scoredNode);

            System.Xml.XmlElement paramInitNode;
            CreateParamRefElement(KMScalingSchema.SCALING_PARAM_INIT, out paramInitNode);

            // Chains option, scored property and parameter reference, then nests the scale feature
            // under the scaling feature, so one appended node carries both.
            scoredNode.AppendChild(paramInitNode);
            sONode.AppendChild(scoredNode);
            fNode.AppendChild(sFNode);

            return fNode;
        }

        private System.Xml.XmlElement SetScaleValue(int scaling)
        {
            System.Xml.XmlElement pNode;
            // Uses the same parameter name as the reference built in SetScalingOption, tying the
            // stored number to the scored property; for example, 150 is written as the string
            // "150".
            CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode,
                    PrintTicketLib.TalbeDex.Schema.KMScalingSchema.SCALING_PARAM_INIT,
                    PrintTicketStrings.Λ(),
                    scaling.ToString(),
                    out pNode);

            return pNode;
        }
    }
}
