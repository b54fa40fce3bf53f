/*
 * Maps the output tray enum of KMOutputTrayData to and from an option name in the output tray
 * feature of an XmlDocument print ticket. GetData reads the option string and finds its index in
 * KMOutputTraySchema.OUTPUT_TRAY_OPTIONS. SetData either deletes the feature or appends a newly
 * created named feature to the ticket root, depending on the enum value.
 */
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
#region KMOutputTrayPthndlr (from KMOutputTrayPthndlr.cs)

    public class KMOutputTrayPthndlr : PTHandler
    {

        public KMOutputTrayPthndlr( XmlDocument printTicket )
        :base(  ref printTicket )
        {
        }


        public void GetData(
            KMOutputTrayData pPageOutputTrayData)
        {
            // A null argument makes GetData do nothing.
            if (pPageOutputTrayData != null)
            {
                string apParam;

                GetFeatureOptionValue( KMOutputTraySchema.OUTPUT_TRAY_FEATURE, out  apParam);

                // The position of the matching string becomes the enum value, so
                // OUTPUT_TRAY_OPTIONS must follow enum order. If nothing matches, outputtray keeps
                // the value it had.
                for (int i = 0; i < (int)(TalbeDex.Schema.KMOutputTraySchema.EOutputTrayOption.EOutputTrayOptionMax); i++)
                {
                    if (apParam == KMOutputTraySchema.OUTPUT_TRAY_OPTIONS[i])
                    {
                        pPageOutputTrayData.outputtray = (KMOutputTraySchema.EOutputTrayOption)(i);
                        break;
                    }
                }
            }
        }


        public void SetData(
            KMOutputTrayData pPageOutputTrayData)
        {
                // Any value outside 0 to EOutputTrayOptionMax - 1 removes the feature rather than writing
                // it, so a sentinel value clears the tray setting.
                if (((int)pPageOutputTrayData.outputtray) < 0 ||
                    ((int)pPageOutputTrayData.outputtray) >= (int)(TalbeDex.Schema.KMOutputTraySchema.EOutputTrayOption.EOutputTrayOptionMax) ) 
                {
                    string strFeature = KMOutputTraySchema.OUTPUT_TRAY_FEATURE;
                    DeleteFeature(strFeature);
                }
                else
                {
                    XmlElement elem, elem2;

                    // The enum value is used directly as the index into OUTPUT_TRAY_OPTIONS.
                    CreateDevmodeNamedFeature(KMOutputTraySchema.OUTPUT_TRAY_FEATURE,
                        KMOutputTraySchema.OUTPUT_TRAY_OPTIONS[(int)pPageOutputTrayData.outputtray], out elem, out elem2);

                    // The new feature element is attached under the print ticket root node.
                    AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, elem);
                }
        }

        /// <summary>
        /// Removes the output tray feature from the ticket.
        /// </summary>
        public void DeleteData()
        {
            DeleteFeature(KMOutputTraySchema.OUTPUT_TRAY_FEATURE);
        }

    }
#endregion

}
