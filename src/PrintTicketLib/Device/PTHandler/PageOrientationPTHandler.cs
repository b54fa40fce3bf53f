/*
 * Reads, replaces and removes the page orientation feature of a print ticket held by the base
 * handler. Get maps the ticket's option name back to an enum value by its position in the
 * orientation option table. Set first deletes the old feature, then builds a new public-schema
 * feature from the table entry at the enum's index.
 */
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class PageOrientationPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageOrientationData>
    {
        public PageOrientationPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PageOrientationData data)
        {
            data.Orientation = GetOrientation();
        }

        public void Set(ref PageOrientationData data)
        {
            // Deleting first makes Set replace any orientation already in the ticket instead of
            // adding a second one.
            Delete();
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, SetOrientation(data.Orientation));
        }

        public void Delete()
        {
            DeletePskFeature(PageOrientationDataSchema.ORIENTATION_FEATURE);
        }

        private PageOrientationDataSchema.EOrientationOption GetOrientation()
        {
            PageOrientationDataSchema.EOrientationOption option = PageOrientationDataSchema.EOrientationOption.EOrientationOptionMin;
            string where;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOrientationDataSchema.ORIENTATION_FEATURE, out where);
            StripNamespacePrefix(ref where);
            // Only the first four table entries are checked, and the first equal one gives its
            // index: a name equal to entry 2 yields (EOrientationOption)2, while an absent or
            // unknown name keeps the Min value set above.
            for (int i = 0; i < 4; i++)
            {
                if (where == PageOrientationDataSchema.ORIENTATION_OPTIONS[i])
                {
                    option = (PageOrientationDataSchema.EOrientationOption)i;
                    break;
                }
            }
            return option;
        }

        private XmlElement SetOrientation(PageOrientationDataSchema.EOrientationOption option)
        {
            XmlElement ret_root, ret_featureBranch;
            CreatePskNamedFeature(PageOrientationDataSchema.ORIENTATION_FEATURE, PageOrientationDataSchema.ORIENTATION_OPTIONS[ (int)option ],
                                     out ret_root, out ret_featureBranch);

            return ret_root;
        }
    }
}
