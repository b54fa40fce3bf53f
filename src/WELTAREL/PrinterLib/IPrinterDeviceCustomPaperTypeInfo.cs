/*
 * Exposes one custom paper type entry as a list number plus two paper ID and option pairs.
 */
namespace WELTAREL.PrinterLib
{
    public interface IPrinterDeviceCustomPaperTypeInfo
    {
        int ListNo { get;}

        int PaperID { get;}

        string Option { get;}

        int PaperID2 { get;}

        string Option2 { get;}
    }
}
