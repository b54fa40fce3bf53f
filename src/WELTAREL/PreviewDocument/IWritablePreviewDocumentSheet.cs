/*
 * Writable sheet with getters and setters for its two sides, its number, its child sheet and its
 * settings, plus a read-only view.
 */
using System.Windows;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// represents a sheet/ page similar to IPreviewDocumentSheet. however this is a writable interface
    /// </summary>
	public interface IWritablePreviewDocumentSheet : IPreviewDocumentSheet
	{
        IPreviewDocumentSheet GetReadOnly();

        IWritablePreviewDocumentSheetSide GetFrontSide();

        void SetFrontSide(IWritablePreviewDocumentSheetSide frontSide);

        IWritablePreviewDocumentSheetSide GetBackSide();

        void SetBackSide(IWritablePreviewDocumentSheetSide backSide);

        /// <summary>
        /// PreviewDocumentModel records this number for each logical page on the sheet's sides when
        /// AddSheet runs, so set it before adding the sheet.
        /// </summary>
        void SetSheetNum(int sheetNum);

        /// <summary>
        /// The document model follows this chain until it reaches null when counting sheets.
        /// </summary>
        IWritablePreviewDocumentSheet GetChildSheet();
        
        void SetChildSheet(IWritablePreviewDocumentSheet childSheet);

        IWritableSettings WritableSettings { set; get; }

    }
}
