using System.Windows;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// Represents a page in the print job. the page has a front side and back side. it also has a child page that is generated in case of finisher staples for generating additional pages with staple configuartion
    /// </summary>
    public interface IPreviewDocumentSheet
    {
        IPreviewDocumentSheetSide FrontSide { get; }

        IPreviewDocumentSheetSide BackSide { get; }

        int SheetNum { get; }

        /// <summary>
        /// The head of a chain of sheets, null when there is none; the document counts every sheet
        /// in the chain.
        /// </summary>
        IPreviewDocumentSheet ChildSheet { get; }

        /// <summary>
        /// Sheet-level settings, which fall through to the job level on a miss.
        /// </summary>
        WELTAREL.PreviewDocument.Settings.ISettingHandler Settings { get; }


    }
}
