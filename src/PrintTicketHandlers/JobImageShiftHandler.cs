/*
 * Reads and writes a job image shift setting in a print ticket XML document: an option feature
 * and, when the option is not EJobImageShiftOptionMin, one string ParamInit that packs the front
 * and back horizontal and vertical offsets into a single separated text. Get reads the option
 * first and only then decides whether to parse the offsets. Set clears both entries through
 * Delete, then appends the option feature and, if needed, the offset ParamInit to the ticket root.
 * The joining and splitting methods share the separator in IMAGESHIFT_NAMES and the same
 * four-value order, so a written ticket reads back the same offsets.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    internal partial class JobImageShiftHandler : PrintTicketLib.PTHandler, PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobImageShiftData>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JobImageShiftHandler(System.Xml.XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobImageShiftData data)
        {
            data.JobImageShift = GetJobImageShift();
            // Front and Back are left untouched for EJobImageShiftOptionMin, so a caller that
            // passes a fresh data object keeps them null.
            if (data.JobImageShift != PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.EJobImageShiftOptionMin)
            {
                // The inner call fetches the raw offset text and the outer overload splits it into
                // data.Front and data.Back.
                GetImageShift(data, GetImageShift());
            }
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobImageShiftData data)
        {
            // 前の残りを削除
            Delete();

            {
                // JobImageShift
                System.Xml.XmlElement prettyElement = CreateJobImageShift(data.JobImageShift);
                AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
            }
            
            // Offsets are written only when shift is on; in that case Front and Back must both be
            // set, because their offsets are read to build the text.
            if (data.JobImageShift != PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.EJobImageShiftOptionMin)
            {
                // ImageShiftInfo
                System.Xml.XmlElement prettyElement = CreateImageShift(CreateImageShift(data.Front, data.Back));
                AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
            }
        }

        public void Delete()
        {
            // JobImageShift
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.JOBIMAGESHIFT_FEATURE);

            // ImageShiftInfo
            DeleteKMParamInit(PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.JOBIMAGESHIFTINFO_FEATURE);
        }

        #region Private Methods

        /// <summary>
        /// Each constant is one more than the one before, so they run from 0 to 7; only
        /// EIMAGESHIFTPART_OFFSET is used as an index here.
        /// </summary>
        private static int EIMAGESHIFTPART_OFFSET = 0;
        private static int EIMAGESHIFTPART_HORIZONTAL = EIMAGESHIFTPART_OFFSET + 1;
        private static int EIMAGESHIFTPART_VERTICLE = EIMAGESHIFTPART_HORIZONTAL + 1;
        private static int EIMAGESHIFTPART_FRONT = EIMAGESHIFTPART_VERTICLE + 1;
        private static int EIMAGESHIFTPART_BACK = EIMAGESHIFTPART_FRONT + 1;
        private static int EIMAGESHIFTPART_VALUE = EIMAGESHIFTPART_BACK + 1;
        private static int EIMAGESHIFTPART_NONE = EIMAGESHIFTPART_VALUE + 1;
        private static int EIMAGESHIFTPART_MANUAL = EIMAGESHIFTPART_NONE + 1;

        private static int EIMAGESHIFTPART_COUNT = 8;

        /// <summary>
        /// Holds the separator at index EIMAGESHIFTPART_OFFSET, which is used both to split the
        /// offset text on read and to join it on write.
        /// </summary>
        private static string[] IMAGESHIFT_NAMES = new string[]
        {
            StringTable.pe(),
        };

        /// <summary>
        /// Reads the image shift option; a missing or unknown option gives Off.
        /// </summary>
        private JobImageShiftSchema.EJobImageShiftOption GetJobImageShift()
        {
            string strOption;
            GetKmFeatureValue(JobImageShiftSchema.JOBIMAGESHIFT_FEATURE, out strOption);
            return (JobImageShiftSchema.EJobImageShiftOption)GetOptionIndex(strOption, JobImageShiftSchema.JOBIMAGESHIFT_OPTIONS);
        }

        /// <summary>
        /// Returns the text of the offset ParameterInit, empty when it is missing.
        /// </summary>
        private string GetImageShift()
        {
            string value;
            GetParamInitValue(JobImageShiftSchema.JOBIMAGESHIFTINFO_FEATURE, out value);
            return value;
        }

        /// <summary>
        /// Fills Front and Back from the offset text: front horizontal, front vertical, back
        /// horizontal and back vertical, joined by the offset separator. Missing or unreadable
        /// parts give 0.
        /// </summary>
        private void GetImageShift(JobImageShiftData data, string value)
        {
            // For the text "10", separator, "-5", separator, "0", separator, "3", this gives Front
            // (10, -5) and Back (0, 3); any parts after the fourth are ignored.
            string[] parts = value.Split(new string[] { IMAGESHIFT_NAMES[EIMAGESHIFTPART_OFFSET] }, System.StringSplitOptions.None);
            int[] offsets = new int[4];
            for (int i = 0; i < offsets.Length && i < parts.Length; i++)
            {
                // A part that does not parse leaves 0 in its slot, and a text with fewer than four
                // parts leaves the later slots at 0, so "7" alone gives Front (7, 0) and Back (0,
                // 0).
                int.TryParse(parts[i], out offsets[i]);
            }
            data.Front = new ImageShiftInfo { HorizontalOffset = offsets[0], VerticalOffset = offsets[1] };
            data.Back = new ImageShiftInfo { HorizontalOffset = offsets[2], VerticalOffset = offsets[3] };
        }

        private System.Xml.XmlElement CreateJobImageShift(JobImageShiftSchema.EJobImageShiftOption option)
        {
            System.Xml.XmlElement featureElement, optionElement;
            // The enum value indexes JOBIMAGESHIFT_OPTIONS directly, so it must lie inside that
            // table.
            CreateKmNamedFeature(JobImageShiftSchema.JOBIMAGESHIFT_FEATURE, JobImageShiftSchema.JOBIMAGESHIFT_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }

        /// <summary>
        /// Joins the offsets in the order GetImageShift reads them.
        /// </summary>
        private string CreateImageShift(ImageShiftInfo front, ImageShiftInfo back)
        {
            return string.Join(IMAGESHIFT_NAMES[EIMAGESHIFTPART_OFFSET], new string[]
            {
                front.HorizontalOffset.ToString(), front.VerticalOffset.ToString(),
                back.HorizontalOffset.ToString(), back.VerticalOffset.ToString()
            });
        }

        private System.Xml.XmlElement CreateImageShift(string value)
        {
            System.Xml.XmlElement paramInitElement;
            CreateStringParamInit(JobImageShiftSchema.JOBIMAGESHIFTINFO_FEATURE, value, out paramInitElement);
            return paramInitElement;
        }

        #endregion

    }
}
