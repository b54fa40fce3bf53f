/*
 * OHP modes; Off is zero, the default value.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public enum OHPEnum
    {
        Off = 0,
        OHPSheet = 1,
        OHPInterleaveSheet = 2
     }
}
