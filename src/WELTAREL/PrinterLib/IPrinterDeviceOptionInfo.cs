/*
 * Exposes the name of a single printer device option.
 */
namespace WELTAREL.PrinterLib
{
    public interface IPrinterDeviceOptionInfo
    {
        string OptionName { get;}
    }
}
