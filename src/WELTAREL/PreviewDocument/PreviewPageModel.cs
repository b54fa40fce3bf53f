/*
 * Describes one preview page by where it sits in an XPS package: its fixed document sequence URI,
 * fixed document URI and fixed page URI. It also holds a delegate for obtaining the package reader
 * and two page numbers. All of these are fixed at construction and exposed read-only; only the
 * settings and the GetImage delegate can be assigned later. The same object serves both the
 * read-only and the writable page interfaces.
 */
using System;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.Rasterizer.Rasterizers.Emperor;
using WELTAREL.XpsDocument;

namespace WELTAREL.PreviewDocument
{
    public class PreviewPageModel : IWritablePreviewPage
    {
        /// <summary>
        /// Null until WritableSettings is assigned, so Settings also returns null before then.
        /// </summary>
        private IWritableSettings _settings;

        public PreviewPageModel(
            GetXpsPackageReaderDelegate getXpsPackageReaderDelegate,
            Uri fixedDocSeqUri,
            Uri fixedDocumentUri,
            Uri fixedPageUri,
            int pageEditorNum,
            int virtualPipelinePageNum)
        {
            _getXpsPackageReaderDelegate = getXpsPackageReaderDelegate;
            _fixedDocumentSequenceUri = fixedDocSeqUri;
            _fixedDocumentUri = fixedDocumentUri;
            _fixedPageUri = fixedPageUri;
            _pageEditorNum = pageEditorNum;
            _virtualPipelinePageNum = virtualPipelinePageNum;
        }
        #region IPageView メンバ

        public ISettingHandler Settings
        {
            get { return _settings; }
        }

        private int _pageEditorNum;
        public int PageEditorPageNum
        {
            get { return _pageEditorNum; }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        private GetImageDelegate _getImage;
        public GetImageDelegate GetImage
        {
            get { return _getImage; }
            set { _getImage = value; }
        }

        private int _virtualPipelinePageNum;
        public int VirtualPipelinePageNum
        {
            get { return _virtualPipelinePageNum; }
        }

        #endregion

        #region IPreviewPage メンバ

        public IPreviewPage GetReadOnly()
        {
            // Returns this same instance, not a copy, so settings written through WritableSettings
            // are also visible to holders of the read-only view.
            return this;
        }

        #endregion

        #region IWritablePreviewPage メンバ

        public IWritableSettings WritableSettings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        private GetXpsPackageReaderDelegate _getXpsPackageReaderDelegate;
        public GetXpsPackageReaderDelegate GetXpsPackageReaderDelegate
        {
            get { return _getXpsPackageReaderDelegate; }
        }

        private Uri _fixedDocumentSequenceUri;
        public Uri FixedDocumentSequenceUri
        {
            get { return _fixedDocumentSequenceUri; }
        }

        private Uri _fixedDocumentUri;
        public Uri FixedDocumentUri
        {
            get { return _fixedDocumentUri; }
        }


        private Uri _fixedPageUri;
        public Uri FixedPageUri
        {
            get { return _fixedPageUri; }
        }
        #endregion
    }
}
