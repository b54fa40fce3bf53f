using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using WELTAREL.PreviewDocument.Settings;
using System.Runtime.CompilerServices;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// this class represetns a print job. The class holds a set of sheet pages . The sheet pages are represnted as a collection sheets
    /// </summary>
    public class PreviewDocumentModel : IWritablePreviewDocument
    {
        #region Private Members

        /// <summary>
        /// Sheets are added under thisLock, but ObservableCollection raises CollectionChanged
        /// synchronously inside Add, so handlers run while the lock is held.
        /// </summary>
        private ObservableCollection<IPreviewDocumentSheet> sheetCollection = new ObservableCollection<IPreviewDocumentSheet>();

        /// <summary>
        /// Dictionary to hold the sheet number and logical page number.
        /// Key represents logical page number, Value represents sheet number.
        /// </summary>
        private Dictionary<int, int> mapping;

        private ISettingHandler settings;

        /// <summary>
        /// Counts each added sheet plus every sheet in its child chain, so it can exceed
        /// SheetCollection.Count.
        /// </summary>
        private int totalSheetCount;

        private bool isDocumentCompleted;

        /// <summary>
        /// Document Complete Event Handler Reference.
        /// </summary>
        private EventHandler documentCompleted;

        private EventHandler pageCountChanged;

        /// <summary>
        /// This object is used to synchronize event invocation for differrent threads.
        /// Generally there will be two separate threads.
        /// One thread for PVD and another thread for structure drawing.
        /// This object is used to synchronuze access to ObservableCollection
        /// between two other threads while sheet is added to SheetCollection.
        /// If any thread has obtained a lock, the lock is released after evnet invocation is done.
        /// </summary>
        private Object thisLock = new Object();

        #endregion
        #region Public Members


        public PreviewDocumentModel()
        {
            mapping = new Dictionary<int, int>();
        }
        /// <summary>
        /// Chaining to this() already creates the mapping, so the second assignment only replaces
        /// it with another empty one.
        /// </summary>
        public PreviewDocumentModel(IWritableSettings settings) : this()
        {
            this.settings = settings;
            mapping = new Dictionary<int, int>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets SheetCollection of current job.
        /// </summary>
        public ObservableCollection<IPreviewDocumentSheet> SheetCollection
        {
            get { return sheetCollection; }
        }

        /// <summary>
        /// Gets total number of sheets of current job.
        /// </summary>
        public int TotalSheetCount
        {
            get { return totalSheetCount; }
        }

        /// <summary>
        /// Gets flag value indicates parsing of print job is complete or not.
        /// </summary>
        public Boolean IsDocumentCompleted
        {
            get { return isDocumentCompleted; }
        }

        /// <summary>
        /// Gets print job level setting information.
        /// </summary>
        public ISettingHandler Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// Gets the logical page number to sheet number mapping information.
        /// </summary>
        public Dictionary<Int32,Int32> LogicalSidePreviewDocSheetMap
        {
            // Exposes the live dictionary, which AddSheet writes under thisLock; readers on other
            // threads get no such protection.
            get { return mapping; }
        }

        #endregion
        #region IPreviewDocument Members

        /// <summary>
        /// When preview document parsing is complete, this event is triggered.
        /// </summary>
        public event EventHandler DocumentCompleted
        {
            // Synchronized accessors lock on this instance, which is a different monitor from
            // thisLock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                documentCompleted += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                documentCompleted -= value;
            }
        }

        /// <summary>
        /// When page count for the preview document is updated, this event is triggered.
        /// </summary>
        public event EventHandler PageCountChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                pageCountChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                pageCountChanged -= value;
            }
        }

        #endregion
        #region IWritablePreviewDocument Members

        /// <summary>
        /// Adds a new sheet to current job.
        /// </summary>
        /// <param name="sheet"></param>
        public void AddSheet(IWritablePreviewDocumentSheet sheet)
        {
            // The lock keeps the collection add, the mapping update and the count increment as a
            // single step against other AddSheet or RemoveAllSheets calls.
            lock (thisLock)
            {
                sheetCollection.Add(sheet);
                // PageCountChanged fires from inside this call, before totalSheetCount is
                // incremented, so handlers still see the old total.
                UpdateMapping(sheet);
                //the sheet and each of its child sheets are counted
                int pagecount = 0;
                // Example: a sheet with two chained child sheets adds 3 to totalSheetCount; a null
                // sheet would already fail at UpdateMapping.
                while (sheet != null)
                {
                    pagecount++;
                    sheet = sheet.GetChildSheet();
                }
                totalSheetCount += pagecount;
            }
        }

        /// <summary>
        /// Clears sheets of current job.
        /// </summary>
        public void RemoveAllSheets()
        {
            lock (thisLock)
            {
                sheetCollection.Clear();
                mapping.Clear();
                // The event fires before the count is reset, so handlers read the old
                // TotalSheetCount at that moment.
                OnPageCountChanged();
                totalSheetCount = 0;
            }
        }

        /// <summary>
        /// Notifies parsing of print job is complete.
        /// </summary>
        public void NotifyDocumentEnd()
        {
            // The flag is set before the handlers run, so they see IsDocumentCompleted as true.
            isDocumentCompleted = true;
            // Reads the delegate field without taking the accessor lock, so handlers removed at
            // the same time may still be called.
            if (documentCompleted != null)
            {
                documentCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised once for every newly mapped page number, not once for each sheet.
        /// </summary>
        private void OnPageCountChanged()
        {
            if (pageCountChanged != null)
            {
                pageCountChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets read only interface IPreviewDocument of current job.
        /// </summary>
        /// <returns></returns>
        public IPreviewDocument GetReadOnly()
        {
            return this;
        }

        public IWritableSettings WritableSettings
        {
            get
            {
                // Returns null when the stored handler does not implement IWritableSettings, even
                // though Settings is not null.
                return settings as IWritableSettings;
            }
            set
            {
                settings = value;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Updates Logical Page Number to Sheet Number Mapping.
        /// This mapping is used by application to determine feedback from page editor to show printing progress on preview.
        /// </summary>
        /// <param name="sheet"></param>
        private void UpdateMapping(IWritablePreviewDocumentSheet sheet)
        {
            if (sheet.GetFrontSide() != null)
            {
                foreach (KeyValuePair<IPreviewPage, System.Windows.Point> pair in sheet.GetFrontSide().PageCollection)
                {                  
                    // Page number 0 is skipped, so pages with that number never get a mapping
                    // entry.
                    if (pair.Key.PageEditorPageNum != 0)
                    {
                        // A page number already mapped keeps its earlier sheet, and no event is
                        // raised for it.
                        if (!mapping.ContainsKey(pair.Key.PageEditorPageNum))
                        {
                            mapping.Add(pair.Key.PageEditorPageNum, sheet.SheetNum);
                            OnPageCountChanged();
                        }
                    }
                }
            }

            if (sheet.GetBackSide() != null)
            {
                foreach (KeyValuePair<IPreviewPage, System.Windows.Point> pair in sheet.GetBackSide().PageCollection)
                {
                    if (pair.Key.PageEditorPageNum != 0)
                    {
                        if (!mapping.ContainsKey(pair.Key.PageEditorPageNum))
                        {
                            mapping.Add(pair.Key.PageEditorPageNum, sheet.SheetNum);
                            OnPageCountChanged();
                        }
                    }
                }
            }
        }

        #endregion




    }
}
