/*
 * Writable sheet side that holds pages with their positions, a side type and settings, plus a
 * read-only view.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
    public interface IWritablePreviewDocumentSheetSide : IPreviewDocumentSheetSide
    {
        void AddPreviewPage(IWritablePreviewPage previewPage, Point position);

        Boolean RemovePreviewPage(IWritablePreviewPage previewPage);

        void RemoveAllPreviewPages();

        IPreviewDocumentSheetSide GetReadOnly();

        void SetSheetSideType(EDocumentSheetSideType sheetSideType);

        /// <summary>
        /// Because each page is a dictionary key, a page maps to exactly one point and appears at
        /// most once per side.
        /// </summary>
        Dictionary<IWritablePreviewPage, Point> WritablePageCollection { get; }

        IWritableSettings WritableSettings { set; get; }
    }
}
