/*
 * Reads the custom media width and height from a print ticket and removes them. Get reads each
 * dimension as an integer from a devmode parameter and scales it by 100. Set only deletes and
 * writes nothing back, so applying this data clears any custom size from the ticket.
 */
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class PageCustomMediaSizePTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageCustomMediaSizeData>
    {
        public PageCustomMediaSizePTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<PageCustomMediaSizeData> Members
        public void Get(ref PageCustomMediaSizeData data)
        {            
            data.PageMediaSizeWidth = GetPageMediaSizeWidth();
            data.PageMediaSizeHeight = GetPageMediaSizeHeight();
        }

        public void Set(ref PageCustomMediaSizeData data)
        {
            Delete();
        }
        
        public void Delete()
        {
            // For each dimension both a feature and a parameter initializer are deleted, four
            // removals in all.
            DeleteKmFeature(PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEWIDTH_FEATURE);
            DeleteKmFeature(PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEHEIGHT_FEATURE);

            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEWIDTH_PARAMREF);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEHEIGHT_PARAMREF);
            
        }
        #endregion

        #region helper method
        private int GetPageMediaSizeWidth()
        {
            int width;
            GetKmOptionOfFeatureDefault(PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEWIDTH_PARAMREF,
                                        ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode,
                                        out width);
            // A stored value of 2100, for example, is returned as 210000; in an unchecked context
            // a stored value above int.MaxValue / 100 wraps around.
            width = width * 100;
            return width;
        }
        
        private int GetPageMediaSizeHeight()
        {
            int height;
            GetKmOptionOfFeatureDefault(PageCustomMediaSizeSchema.PAGECUSTOMMEDIASIZEHEIGHT_PARAMREF,
                                        ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode,
                                        out height);
            // Same scaling as the width, applied to the height parameter.
            height = height * 100;
            return height;
        }
        #endregion
    }
}
