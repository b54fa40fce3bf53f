/*
 * Defines paper feed direction and the single supported print mode.
 */
namespace WELTAREL.PrinterLib
{
    public enum EPaperFeedDirection
    {
        ShortEdgeFeed = 0,
        LongEdgeFeed = 1
    }

    public enum EPrintMode
    {
        Normal = 0
    }
}
