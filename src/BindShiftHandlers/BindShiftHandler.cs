/*
 * Translates between a KMBindShiftData object and the print ticket XML document handed to the
 * constructor. Get fills the data through the private readers: four devmode option features and
 * two integer ParameterInits in the KNKMDevmode namespace. Set calls Delete first. It then builds
 * the on/off option feature and the front and back length ParameterInits from the data, and
 * appends each one under the PRINTTICKET_NAME node. Delete removes the feature and both
 * ParameterInits.
 */
using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using System.Xml;

namespace BindShiftHandlers
{
    partial class BindShiftHandler : PTHandler, IPrintTicketHandler<KMBindShiftData>
    {
        public BindShiftHandler(XmlDocument printTicket)
            : base(ref printTicket)
        { 
        }

        #region IPrintTicketHandler<KMBindShiftData> 成員

        /// <summary>
        /// Overwrites all six fields of data and reads none of them, so the caller's earlier values
        /// do not matter; each field is set from its own independent read of the ticket.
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

        /// <summary>
        /// Delete runs before anything is appended, so the old bind shift feature and length
        /// ParameterInits are gone before the new ones are built. The three appends then write the
        /// option and the two lengths taken from data.
        /// </summary>
        public void Set(ref KMBindShiftData data)
        {
            Delete();

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftOption(data));
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftLengthFront(data.LengthFront)); 
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetBindShiftLengthBack(data.LenghtBack)); 
        }

        /// <summary>
        /// Removes the bind shift feature by name and both length ParameterInits in the KNKMDevmode
        /// namespace, the same names that Set writes and the length readers look up.
        /// </summary>
        public void Delete()
        {
            DeleteFeature(KMBindShiftSchema.BIND_SHIFT_FEATURE);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_FRONT_PARAM_INIT);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_BACK_PARAM_INIT);
        }

        #endregion

        #region Private methods
        // Each option is read from its devmode feature; a missing or unknown option gives the Min
        // value of its enum.
        private KMBindShiftSchema.EBindShiftOption GetBindShiftOption()
        {
            string strOption;
            GetFeatureOptionValue(KMBindShiftSchema.BIND_SHIFT_FEATURE, out strOption);
            return (KMBindShiftSchema.EBindShiftOption)GetOptionIndex(strOption, KMBindShiftSchema.BIND_SHIFT_FEATURE_OPTIONS);
        }

        private KMBindShiftSchema.EBindShiftModeOption GetBindShiftModeOption()
        {
            string strOption;
            GetFeatureOptionValue(KMBindShiftSchema.BIND_SHIFT_MODE, out strOption);
            return (KMBindShiftSchema.EBindShiftModeOption)GetOptionIndex(strOption, KMBindShiftSchema.BIND_SHIFT_MODE_OPTIONS);
        }

        private KMBindShiftSchema.EBindShiftUnitOption GetBindShiftUnitOption()
        {
            string strOption;
            GetFeatureOptionValue(KMBindShiftSchema.BIND_SHIFT_UNIT, out strOption);
            return (KMBindShiftSchema.EBindShiftUnitOption)GetOptionIndex(strOption, KMBindShiftSchema.BIND_SHIFT_UNIT_OPTIONS);
        }

        private KMBindShiftSchema.EBindShiftSameLengthOption GetBindShiftSameLengthModeOption()
        {
            string strOption;
            GetFeatureOptionValue(KMBindShiftSchema.BIND_SHIFT_SAME_LENGTH, out strOption);
            return (KMBindShiftSchema.EBindShiftSameLengthOption)GetOptionIndex(strOption, KMBindShiftSchema.BIND_SHIFT_SAME_LENGTH_OPTIONS);
        }

        // The lengths are the integers of the devmode ParameterInits; 0 when they are missing.
        private int GetBindShiftLengthFront()
        {
            int length;
            // GetKmOptionOfFeatureDefault hands the integer back through out; the front and back
            // readers differ only in the ParameterInit name they pass.
            GetKmOptionOfFeatureDefault(KMBindShiftSchema.BIND_SHIFT_LENGTH_FRONT_PARAM_INIT, ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, out length);
            return length;
        }

        private int GetBindShiftLengthBack()
        {
            int length;
            GetKmOptionOfFeatureDefault(KMBindShiftSchema.BIND_SHIFT_LENGTH_BACK_PARAM_INIT, ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, out length);
            return length;
        }

        private XmlNode SetBindShiftOption(KMBindShiftData data)
        {
            XmlElement featureElement, optionElement;
            // data.Option is cast to int and used directly as an index into
            // BIND_SHIFT_FEATURE_OPTIONS, so an enum value at or past the array length throws
            // IndexOutOfRangeException before anything is appended.
            CreateDevmodeNamedFeature(KMBindShiftSchema.BIND_SHIFT_FEATURE, KMBindShiftSchema.BIND_SHIFT_FEATURE_OPTIONS[(int)data.Option], out featureElement, out optionElement);
            return featureElement;
        }

        private XmlNode SetBindShiftLengthFront(int length)
        {
            XmlElement paramInitElement;
            // The length is stored as text typed SCHEMA_INTEGER; for example, a length of 15 is
            // written as "15", and the reader turns it back into the int 15.
            CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_FRONT_PARAM_INIT, ElteVikTicketSchema.SCHEMA_INTEGER, length.ToString(), out paramInitElement);
            return paramInitElement;
        }

        private XmlNode SetBindShiftLengthBack(int length)
        {
            XmlElement paramInitElement;
            CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMBindShiftSchema.BIND_SHIFT_LENGTH_BACK_PARAM_INIT, ElteVikTicketSchema.SCHEMA_INTEGER, length.ToString(), out paramInitElement);
            return paramInitElement;
        }
        #endregion
    }
}
