/*
 * Adds a factory for the tab media type and a test for the tab family to the media type data.
 */
namespace PrintTicketLib.Device.PrintSettingsData
{
    public partial class PageMediaTypeData
    {
        static public PageMediaTypeData CreateTabPageMediaTypeData()
        {
            PageMediaTypeData data = new PageMediaTypeData();
            data.PageMediaType = Globals.MT_STR_STACKTRAY;
            data.Namespace = KMPrintTicketSchema.ADDED_KEYWORDS_URI;
            return data;
        }

        public bool IsPageMediaTypeTab
        {
            get
            {
                // Either MT_STR_TAB or MT_STR_STACKTRAY counts, so the object from the factory
                // reports true.
                if ((PageMediaType == Globals.MT_STR_TAB) || (PageMediaType == Globals.MT_STR_STACKTRAY)) return true;
                else return false;
            }
        }
    }
}
