/*
 * Keeps the pages placed on one side of a preview sheet. Each page maps to a WPF Point position,
 * and the side also holds its settings handler and its sheet side type. Pages are added and
 * removed under a private lock. Read-only callers get a fresh copy of the map through
 * PageCollection, while writers reach the live dictionary through WritablePageCollection.
 * GetReadOnly returns this same object, so both views share one state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
    public class PreviewDocumentSheetSideModel : IWritablePreviewDocumentSheetSide
    {
        /// <summary>
        /// Keys are the page objects themselves, so a page can appear at most once on a side; the
        /// Point is where it is placed.
        /// </summary>
        private Dictionary<IWritablePreviewPage, Point> _pageCollection;
        public PreviewDocumentSheetSideModel()
        {
            // With this constructor the settings stay null and the side type keeps the enum's
            // default until WritableSettings and SetSheetSideType are called.
            _pageCollection = new Dictionary<IWritablePreviewPage, Point>();
        }
        public PreviewDocumentSheetSideModel(Dictionary<IWritablePreviewPage, Point> pageCollection, IWritableSettings settings)
        {
            // The caller's dictionary is kept by reference, not copied, so later changes made
            // through either reference are seen by both.
            _pageCollection = pageCollection;
            _settings = settings;
        }
        private Object _lockObject = new Object();
        #region IPreviewDocumentSheetSide メンバ

        public Dictionary<IPreviewPage, Point> PageCollection
        {
            get
            {
                // A new dictionary is built on each call, so adding or removing entries in the
                // result leaves this side unchanged; the page objects inside it are the same
                // instances.
                Dictionary<IPreviewPage, Point> retVal = new Dictionary<IPreviewPage, Point>();
                foreach (KeyValuePair<IWritablePreviewPage, Point> valuePair in _pageCollection)
                {
                    retVal.Add(valuePair.Key, valuePair.Value);
                }
                return retVal;
            }
        }

        public ISettingHandler Settings
        {
            get { return _settings; }
        }

        private EDocumentSheetSideType _sheetSideType;
        public EDocumentSheetSideType SheetSideType
        {
            get { return _sheetSideType; }
        }

        #endregion

        #region IWritablePreviewDocumentSheetSide メンバ

        public Dictionary<IWritablePreviewPage, Point> WritablePageCollection
        {
            get { return _pageCollection; }
        }

        public void AddPreviewPage(IWritablePreviewPage previewPage, System.Windows.Point position)
        {
            lock (_lockObject)
            {
                // Dictionary.Add throws ArgumentException if the page is already on this side, and
                // the existing position is not replaced.
                _pageCollection.Add(previewPage, position);
            }
        }

        public bool RemovePreviewPage(IWritablePreviewPage previewPage)
        {
            bool result;
            lock (_lockObject)
            {
                // Returns false when the page was not on this side.
                result = _pageCollection.Remove(previewPage);
            }
            return result;
        }

        public void RemoveAllPreviewPages()
        {
            lock (_lockObject)
            {
                _pageCollection.Clear();
            }
        }

        public IPreviewDocumentSheetSide GetReadOnly()
        {
            return this;
        }

        private IWritableSettings _settings;
        public IWritableSettings WritableSettings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        public void SetSheetSideType(EDocumentSheetSideType sheetSideType)
        {
            _sheetSideType = sheetSideType;
        }
        #endregion
    }
}
