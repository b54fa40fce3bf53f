/*
 * Turns a media weight range text into integer minimum and maximum values, and moves the media
 * weight feature between a print ticket and JobMediaWeightData. The static parser works apart from
 * the handler: it trims the text, strips the unit string, splits at the separator and parses the
 * first two parts. The handler keeps the weight as the feature's raw string value. Get reads it
 * and strips the namespace prefix, Set removes the old feature before appending a new one, and
 * Delete removes it alone.
 */
using System;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PTHandler
{
    public class MediaWeightRangeParser
    {
        /// <summary>
        /// The unit and separator text come from StringTable once, when the class is first used.
        /// </summary>
        private static string WEIGHT_UNIT = StringTable.MediaWeightUnit();
        private static string[] WEIGHT_SEPARATOR = new string[] { StringTable.MediaWeightSeparator() };
        
        //媒体重量情報を解析して適切な範囲であるかをチェックする処理
        public static void GetMinMaxWeight(string jobMediaWeight, out Int32 weightRangeMin, out Int32 weightRangeMax)
        {
            // A null argument fails at Trim with NullReferenceException, before any format check.
            string temp = jobMediaWeight;
            temp = temp.Trim();


            // Empty or all-whitespace input is rejected here, and the message embeds the untrimmed
            // original text.
            if (temp.Length == 0)
            {
                throw new System.FormatException(string.Format(StringTable.MediaWeightEmptyMessage(), jobMediaWeight));
            }

            // Every occurrence of the unit is removed, so it may follow either number.
            temp = temp.Replace(WEIGHT_UNIT, "");

            // None keeps empty entries, so text that begins with the separator yields an empty
            // first part, which Int32.Parse rejects.
            string[] weights = temp.Split(WEIGHT_SEPARATOR, System.StringSplitOptions.None);

            // Text without a separator gives one part and is rejected; parts after the second are
            // ignored.
            if (weights.Length < 2)
            {
                throw new System.FormatException(string.Format(StringTable.MediaWeightInvalidMessage(), jobMediaWeight));
            }
            
            // Int32.Parse accepts surrounding whitespace, throws FormatException on non-numeric
            // text and throws OverflowException outside the Int32 range.
            weightRangeMin = System.Int32.Parse(weights[0]);
            weightRangeMax = System.Int32.Parse(weights[1]);
        }
    }

    public class JobMediaWeightPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobMediaWeightData>
    {
        public JobMediaWeightPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref JobMediaWeightData data)
        {
            data.JobMediaWeight = this.getJobMediaWeight();
        }

        public void Set(ref JobMediaWeightData data)
        {
            // Removing first means Set replaces the feature instead of adding a second one.
            this.Delete();
            XmlNode jobMediaWeightNode = buildJobMediaWeightNode(data.JobMediaWeight);
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, jobMediaWeightNode);
        }

        public void Delete()
        {
            this.DeleteKmFeature(JobMediaWeightSchema.JOBMEDIAWEIGHT_FEATURE);
        }



        private string getJobMediaWeight()
        {
            string jobMediaWeightValue;
            this.GetKmFeatureValue(JobMediaWeightSchema.JOBMEDIAWEIGHT_FEATURE, out jobMediaWeightValue);
            // The stored value can carry a namespace prefix; stripping it gives callers the bare
            // weight text.
            this.StripNamespacePrefix(ref jobMediaWeightValue);
            return jobMediaWeightValue;
        }

        private XmlElement buildJobMediaWeightNode(string weight)
        {
            XmlElement jobMediaWeightNode, jobMediaWeightOption;
            this.CreateKmNamedFeature(JobMediaWeightSchema.JOBMEDIAWEIGHT_FEATURE, weight, out jobMediaWeightNode, out jobMediaWeightOption);
            return jobMediaWeightNode;
        }
    }
}
