using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using System.Xml;

namespace BindShiftHandlers
{
    partial class BindShiftHandler : PTHandler, IPrintTicketHandler<KMBindShiftData>
    {
        /// <summary>
        /// Reads, writes and removes the bind-shift feature and its front and back length
        /// parameters.
        /// </summary>
        public BindShiftHandler(XmlDocument printTicket)
            : base(ref printTicket)
        { 
        }

        #region IPrintTicketHandler<KMBindShiftData> 成員

        /// <summary>
        /// Only Option and the two lengths are written back by Set. Mode, Unit and SameLengthMode
        /// are read here but not stored by Set.
        /// </summary>
        public void Get(ref KMBindShiftData data)
        {
            data.Option = GetBindShiftOption();
            data.Mode = GetBindShiftModeOption();
            data.Unit = GetBindShiftUnitOption();
            data.LengthFront = GetBindShiftLengthFront();
            data.LenghtBack = GetBindShiftLengthBack();
            data.SameLengthMode = GetBindShiftSameLengthModeOption();

        }

        public void Set(ref KMBindShiftData data)
        {
            // Clears the old feature and both length ParameterInits first, so applying twice does
            // not leave duplicate nodes.
            Delete();

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftOption(data));
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftLengthFront(data.LengthFront)); 
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftLengthBack(data.LenghtBack)); 
        }

        /// <summary>
        /// Removes the feature and both devmode-namespace ParameterInits. Deleting one without the
        /// others would leave stale lengths in the ticket.
        /// </summary>
        public void Delete()
        {
            DeleteFeature(KMBindShiftSchema.BIND_SHIFT_FEATURE);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_FRONT_PARAM_INIT);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_BACK_PARAM_INIT);
        }

        #endregion
    }
}
