/*
 * Queries a printer device for finisher presence and name, fold, staple, center erase and punch
 * settings, and paper size, type and size range looked up by identifier.
 */
namespace WELTAREL.PrinterLib.Customize
{
    public interface IPrinterDeviceUtility
    {
        bool FinisherExist();

        string GetFinisherName();

        FinisherOption GetFinisherOption();

        Fold GetFoldSettings();

        Staple GetStapleSettings();

        CenterErase GetCenterEraseSettings();

        PunchDefinition[] GetPunchSettings();

        PaperSize GetPaperSize(string paperSizeId);

        PaperType GetPaperType(string paperTypeId);

        PaperSizeRange GetPaperSizeRange(string paperSizeId);
    }
}
