/*
 * Holds the name of the print preview feature and its "OFF" and "ON" options. OFF is 0 and ON is
 * 1, each indexing PRINT_PREVIEW_OPTIONS, and the Max member equals 2.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
    public class PrintPreviewSchema
    {
        public PrintPreviewSchema()
        {
        }
                
        public static string PRINT_PREVIEW_FEATURE = "PrintPreview";
        public static string PRINT_PREVIEW_FEATURE_FILTER = "PrintPreview";
        public static string[] PRINT_PREVIEW_OPTIONS = {"OFF", "ON"};

        public enum EPrintPreviewOption
        {
            OFF = 0,
            EPrintPreviewOptionMin = 0,
            ON,
            EPrintPreviewOptionMax,
        }
    }
}
