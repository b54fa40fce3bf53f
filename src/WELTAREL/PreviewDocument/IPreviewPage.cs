/*
 * Read-only page placed on a sheet side. It is located by XPS URIs and carries its page numbers
 * and settings.
 */
using System;
using WELTAREL.XpsDocument;

namespace WELTAREL.PreviewDocument
{
    public interface IPreviewPage
    {
        // Gets GetXpsPackageReaderDelegate
        GetXpsPackageReaderDelegate GetXpsPackageReaderDelegate { get; }
        Uri FixedDocumentSequenceUri { get; }
        Uri FixedDocumentUri { get; }
        Uri FixedPageUri { get; }
        /// <summary>
        /// Zero keeps the page out of the document's logical-page-to-sheet map.
        /// </summary>
        Int32 PageEditorPageNum { get; }
        Int32 VirtualPipelinePageNum { get; }
        WELTAREL.PreviewDocument.Settings.ISettingHandler Settings { get; }


    }
}
