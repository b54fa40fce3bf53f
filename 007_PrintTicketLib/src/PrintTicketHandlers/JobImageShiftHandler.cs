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
            // Offsets are read only when shift is enabled; otherwise Front and Back keep whatever
            // values they already had.
            if (data.JobImageShift != PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.EJobImageShiftOptionMin)
            {
                GetImageShift(data, GetImageShift());
            }
        }

        /// <summary>
        /// Offsets are written only for options other than Min, matching Get, which reads them only
        /// in that case.
        /// </summary>
        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobImageShiftData data)
        {
            // 前の残りを削除
            Delete();

            {
                // JobImageShift
                System.Xml.XmlElement prettyElement = CreateJobImageShift(data.JobImageShift);
                AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
            }
            
            // The inner call builds the offset data from both sides; the outer call wraps it in
            // the element that gets appended.
            if (data.JobImageShift != PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.EJobImageShiftOptionMin)
            {
                // ImageShiftInfo
                System.Xml.XmlElement prettyElement = CreateImageShift(CreateImageShift(data.Front, data.Back));
                AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
            }
        }

        /// <summary>
        /// Both the option feature and the offset ParamInit are removed, so a Set with the Min
        /// option leaves no old offsets behind.
        /// </summary>
        public void Delete()
        {
            // JobImageShift
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.JOBIMAGESHIFT_FEATURE);

            // ImageShiftInfo
            DeleteKMParamInit(PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.JOBIMAGESHIFTINFO_FEATURE);
        }

        #region Private Methods

        /// <summary>
        /// These indices are consecutive from 0, so EIMAGESHIFTPART_COUNT has to stay equal to the
        /// number of parts if one is added.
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

        private static string[] IMAGESHIFT_NAMES = new string[]
        {
            StringTable.pe(),
        };

        #endregion

    }
}
