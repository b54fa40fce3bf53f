using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewDocument;
using Localization;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Implements methods common for scrolling through sheet sides
    /// </summary>
    public abstract class SheetNavigationModel : BaseModel, INavigable, IDisposable
    {
        public const string LocationIndexPropertyName = "LocationIndex";
        public const string LogicalPageNumberPropertyName = "LogicalPageNumber";
        public const string CurrentPropertyName = "Current";

        /// <summary>
        /// Sheet Collection
        /// </summary>
        protected ObservableCollection<IPreviewDocumentSheet> sheetCollection;

        /// <summary>
        /// Logical Page Number to Preview Document Sheet Map
        /// Key = Logical Page Number
        /// Value = Preview Document Sheet Index
        /// </summary>
        protected Dictionary<int, int> logicalSidePreviewDocSheetMap;

        /// <summary>
        /// Current sheet side being displayed
        /// </summary>
        protected ESheetSide sheetSide;

        #region [Notifications of changes]
        /// <summary>
        /// Event triggered when <see cref="LogicalPageNumber"/> has changed
        /// </summary>
        public event EventHandler LogicalPageNumberChanged;

        /// <summary>
        /// Event triggered when <see cref="TotalCount"/> has changed
        /// e.g. a page was added to the <see cref="sheetCollection"/> collection
        /// </summary>
        public event EventHandler TotalCountChanged;

        /// <summary>
        /// Event triggered when <see cref="SelectedIndex"/> has changed
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region [Abstract methods]

        /// <summary>
        /// Determines the total number of items in the model implementing this interface
        /// </summary>
        public abstract int TotalCount { get; }

        /// <summary>
        /// Selected index into the sheet collection
        /// </summary>
        public abstract int SelectedIndex { get; set; }

        /// <summary>
        /// Are sheet sides on the same display (no flip animation in between)
        /// </summary>
        /// <param name="sheetIndex1">First sheet side index</param>
        /// <param name="sheetSide1">First sheet side</param>
        /// <param name="sheetIndex2">Second sheet side index</param>
        /// <param name="sheetSide2">Second sheet side</param>
        /// <returns>Are sheet sides on the same display</returns>
        protected abstract bool IsOnSameDisplay(int sheetIndex1, ESheetSide sheetSide1, int sheetIndex2, ESheetSide sheetSide2);

        /// <summary>
        /// Determines whether the sheet side should be included 
        /// in the collection that is currently being displayed
        /// </summary>
        /// <param name="sheetIndex">Sheet side index</param>
        /// <param name="sheetSide">Sheet side</param>
        /// <returns>If the sheet side should be included in the visible collection</returns>
        protected abstract bool IsValidSheetSide(int sheetIndex, ESheetSide sheetSide);

        /// <summary>
        /// Event happens when sheet collection changes
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected abstract void OnSheetCollectionChanged(NotifyCollectionChangedEventArgs e);

        /// <summary>
        /// Moves to the specified location in the logical location collection
        /// </summary>
        /// <param name="locationIndex">Index of the logical collection that needs to be displayed</param>
        public abstract void GoTo(int locationIndex);
        #endregion

        #region [Members related to moving through preview document sheet collection]

        /// <summary>
        /// Gets the sheet index into the collection that represents logical collection
        /// </summary>
        protected abstract int GetLocationIndex();

        /// <summary>
        /// Current Sheet Side being displayed
        /// </summary>
        /// <remarks>Usually bound to the Content property in ContentPresenter</remarks>
        public abstract object Current { get; }

        /// <summary>
        /// Determines whether the passed item is the same instance 
        /// as the one represented by <see cref="Current"/>
        /// </summary>
        /// <param name="currentToBeConfirmed">Display instance that has recently been changed</param>
        public abstract bool DoesCurrentNeedUpdating(object currentToBeConfirmed);

        /// <summary>
        /// Index into the <see cref="sheetCollection"/> collection
        /// </summary>
        public int LocationIndex
        { 
            // Derived by the subclass on every read; nothing is cached here.
            get { return GetLocationIndex(); }
        }

        /// <summary>
        /// Current Sheet Index (Read Only)
        /// </summary>
        public int SheetIndex 
        {
            // Stays -1 until the first GoToSheetSide succeeds; the constructor calls GoTo before
            // anything else so this is normally set.
            get { return sheetIndex; }
        }

        /// <summary>
        /// Current Sheet Side (Read Only)
        /// </summary>
        public ESheetSide SheetSide 
        {
            get { return sheetSide; }
        }
        
        /// <summary>
        /// Logical Page Number
        /// </summary>
        public int LogicalPageNumber
        {
            // Returns the page-editor number of the first page on the current side; an empty front
            // side gives 0, while an empty back side gives the map's entry count instead.
            get
            {
                if (sheetSide == ESheetSide.Front)
                {
                    // Enumeration order of PageCollection decides which page counts as first; the
                    // loop returns on the first item.
                    foreach (KeyValuePair<IPreviewPage,Point> pair in sheetCollection[sheetIndex].FrontSide.PageCollection)
                    {
                        return pair.Key.PageEditorPageNum;
                    }
                    return 0;
                }

                foreach (KeyValuePair<IPreviewPage, Point> pair in sheetCollection[sheetIndex].BackSide.PageCollection)
                {
                    return pair.Key.PageEditorPageNum;
                }

                // default value
                return logicalSidePreviewDocSheetMap.Count;
            }
        }
        #endregion

        /// <summary>
        /// Initializes the <see cref="Model.SheetNavigationModel"/> instance
        /// </summary>
        /// <param name="sheetCollection">Collection of sheets to be displayed</param>
        /// <param name="logicalSidePreviewDocSheetMap">Logical Page Number to Sheet Side Index Map</param>
        public SheetNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection,
            Dictionary<int, int> logicalSidePreviewDocSheetMap)
            : this(sheetCollection, logicalSidePreviewDocSheetMap, 0)
        {
        }

        /// <summary>
        /// Backing field for <see cref="SheetIndex"/>
        /// </summary>
        protected int sheetIndex = -1;

        /// <summary>
        /// Initializes the <see cref="SheetNavigationModel"/> object
        /// </summary>
        /// <param name="sheetCollection">Collection of sheets to be displayed</param>
        /// <param name="logicalSidePreviewDocSheetMap">Logical Page Number to Sheet Side Index Map</param>
        /// <param name="locationIndex">Location index</param>
        public SheetNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection,
            Dictionary<int, int> logicalSidePreviewDocSheetMap, int locationIndex)
        {
            // Fields are assigned before GoTo because the abstract overrides called from there
            // read them.
            this.sheetCollection = sheetCollection;
            this.logicalSidePreviewDocSheetMap = logicalSidePreviewDocSheetMap;
            // Virtual calls run here before the derived constructor body, so subclass overrides
            // must not depend on fields the subclass sets in its own constructor.
            GoTo(locationIndex);
            // Subscribed after the initial move so that move does not raise TotalCountChanged;
            // Dispose removes this handler.
            this.sheetCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(HandleSheetCollectionChanged);
        }

        /// <summary>
        /// Event handler <see cref="INotifyCollectionChanged.CollectionChanged"/>
        /// Happens when an item is added or removed from the <see cref="sheetCollection"/> collection
        /// </summary>
        /// <param name="o">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected void HandleSheetCollectionChanged(object o, NotifyCollectionChangedEventArgs e)
        {
            // The subclass updates its state before TotalCountChanged fires, so listeners read the
            // new count.
            OnSheetCollectionChanged(e);
            RaiseTotalCountChanged();
        }

        /// <summary>
        /// Move to the specified logical page in the corresponding location
        /// </summary>
        /// <param name="logicalPageIndex">Logical Page Index</param>
        /// <returns>If it was able to go to the destination</returns>
        public bool GoToLogicalPage(int logicalPageIndex)
        {
            // The index is zero-based while PageEditorPageNum is one-based; index 0 looks for page
            // number 1.
            var success = false;
            int pageNum = logicalPageIndex + 1;
            // Scans sheets in order, front before back, and stops at the first side containing the
            // page; returns false when no side has it, leaving the position unchanged.
            for (int sheetIndex = 0; sheetIndex < sheetCollection.Count && !success; sheetIndex++)
            {
                if (sheetCollection[sheetIndex].FrontSide != null)
                {
                    foreach(KeyValuePair<IPreviewPage, Point> page in sheetCollection[sheetIndex].FrontSide.PageCollection)
                    {
                        IPreviewPage cur_page = page.Key;
                        if (cur_page.PageEditorPageNum == pageNum)
                        {
                            GoToSheetSide(sheetIndex, ESheetSide.Front);
                            success = true;
                            break;
                        }
                    }
                }
                if (!success && sheetCollection[sheetIndex].BackSide != null)
                {
                    foreach (KeyValuePair<IPreviewPage, Point> page in sheetCollection[sheetIndex].BackSide.PageCollection)
                    {
                        IPreviewPage cur_page = page.Key;
                        if (cur_page.PageEditorPageNum == pageNum)
                        {
                            GoToSheetSide(sheetIndex, ESheetSide.Back);
                            success = true;
                            break;
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Jumps to the specified sheet side
        /// </summary>
        /// <param name="sheetindex">sheet index</param>
        /// <param name="sheetside">sheet side</param>
        /// <remarks>If the specified sheet side is not valid the method will jump 
        /// to the next available sheet side, if there is no next available the
        /// method will jump backwards until it finds a valid sheet side</remarks>
        public void GoToSheetSide(int sheetindex, ESheetSide sheetside)
        {
            // make sure index is not out of range
            if (sheetindex >= sheetCollection.Count)
            {
                // An index past the end is clamped to the back of the last sheet; with an empty
                // collection this gives index -1.
                sheetindex = sheetCollection.Count - 1;
                sheetside = ESheetSide.Back;
            }

            // try to find a close match
            int tempsheetindex = sheetindex;
            ESheetSide tempsheetside = sheetside;
            // Walks forward until a valid side is found or the end is reached; the do/while
            // condition does all the work.
            do
            { }
            while (!IsValidSheetSide(sheetindex, sheetside) && MoveToNextSheetSide(sheetindex, sheetside, out sheetindex, out sheetside));

            // if not found, then try the previous sheet side
            if (!IsValidSheetSide(sheetindex, sheetside))
            {
                // Restarts from the requested position, not where the forward walk stopped, and
                // searches backwards.
                sheetindex = tempsheetindex;
                sheetside = tempsheetside;
                do
                { }
                while (!IsValidSheetSide(sheetindex, sheetside) && MoveToPrevSheetSide(sheetindex, sheetside, out sheetindex, out sheetside));
            }

            // if again not found, then exception
            if (!IsValidSheetSide(sheetindex, sheetside))
            {
                // Thrown only when neither direction holds any valid side.
                throw new Exception(StringResources.SHEET_NAVIGATION_MODEL_GOTOSHEETSIDE_UNABLETOFINDAVALIDSHEETSIDE);
            }

            // If they are NOT on the same display (necessitating the flip animation)...
            bool needsFlip = true;
            // Compares the old position with the new one before the fields are overwritten;
            // swapping these steps would always compare a position with itself.
            if (IsOnSameDisplay(sheetIndex, sheetSide, sheetindex, sheetside))
            {
                needsFlip = false;
            }

            // set the currently selected index
            sheetIndex = sheetindex;
            sheetSide = sheetside;

            // LocationIndex is always raised, but Current is raised only when a flip is needed, so
            // sides sharing one display keep the same content.
            RaisePropertyChanged(LocationIndexPropertyName);

            if (needsFlip)
            {
                RaisePropertyChanged(CurrentPropertyName);
            }

            // Raised after the fields change so listeners read the new position.
            RaiseLogicalPageNumberChanged();
            RaiseSelectedIndexChanged();
        }

        /// <summary>
        /// Jumps to the first item in the <see cref="SheetNavigationModel.sheetCollection"/> collection
        /// </summary>
        public void GoToFirst()
        {
            GoToSheetSide(0, ESheetSide.Front);
        }

        /// <summary>
        /// Jumps to the previous item in the <see cref="SheetNavigationModel.sheetCollection"/> collection
        /// </summary>
        public void GoToPrev()
        {
            // CanGoToPrev guarantees a valid side exists behind, so the loop below always
            // terminates.
            if (CanGoToPrev())
            {
                int sheetindex = sheetIndex;
                ESheetSide sheetside = sheetSide;
                do
                {
                    // Return value is ignored; termination relies on the CanGoToPrev check above.
                    MoveToPrevSheetSide(sheetindex, sheetside, out sheetindex, out sheetside);
                }
                while (!IsValidSheetSide(sheetindex, sheetside));
                GoToSheetSide(sheetindex, sheetside);
            }
        }

        /// <summary>
        /// Jumps to the next item in the <see cref="SheetNavigationModel.sheetCollection"/> collection
        /// </summary>
        public void GoToNext()
        {
            if (CanGoToNext())
            {
                int sheetindex = sheetIndex;
                ESheetSide sheetside = sheetSide;
                do
                {
                    // Return value is ignored; termination relies on the CanGoToNext check above.
                    MoveToNextSheetSide(sheetindex, sheetside, out sheetindex, out sheetside);
                }
                while (!IsValidSheetSide(sheetindex, sheetside));
                GoToSheetSide(sheetindex, sheetside);
            }
        }

        /// <summary>
        /// Jumps to the last item in the <see cref="SheetNavigationModel.sheetCollection"/> collection
        /// </summary>
        public void GoToLast()
        {
            // Targets the back of the last sheet; GoToSheetSide falls back to earlier sides if
            // that one is not valid.
            GoToSheetSide(sheetCollection.Count - 1, ESheetSide.Back);
        }

        /// <summary>
        /// Determines whether it is possible to move to the previous item
        /// </summary>
        /// <returns>Indicates if the method <see cref="SheetNavigationModel.GoToPrev"/> is able to jump to the previous item</returns>
        public bool CanGoToPrev()
        {
            int sheetindex = sheetIndex;
            ESheetSide sheetside = sheetSide;
            // Steps backwards past invalid sides; stops at the first valid one or at the front of
            // sheet 0.
            while (MoveToPrevSheetSide(sheetindex, sheetside, out sheetindex, out sheetside) && !IsValidSheetSide(sheetindex, sheetside))
            {
            }
            // True only if it moved and landed on a valid side; reaching the start on an invalid
            // side gives false.
            if (sheetindex != sheetIndex || sheetside != sheetSide)
            {
                if (IsValidSheetSide(sheetindex, sheetside))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether it is possible to move to the next item
        /// </summary>
        /// <returns>Indicates if the method <see cref="SheetNavigationModel.GoToNext"/> is able to jump to the next item</returns>
        public bool CanGoToNext()
        {
            int sheetindex = sheetIndex;
            ESheetSide sheetside = sheetSide;
            // Same as CanGoToPrev but forward; stops at the back of the last sheet.
            while (MoveToNextSheetSide(sheetindex, sheetside, out sheetindex, out sheetside) && !IsValidSheetSide(sheetindex, sheetside))
            {
            }
            if (sheetindex != sheetIndex || sheetside != sheetSide)
            {
                if (IsValidSheetSide(sheetindex, sheetside))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Move to the next sheet side
        /// </summary>
        /// <param name="currentSheetIndex">The starting point sheet index</param>
        /// <param name="currentSheetSide">The starting point sheet side</param>
        /// <param name="nextIndex">The adjusted sheet index</param>
        /// <param name="nextSide">The adjusted sheet side</param>
        private bool MoveToNextSheetSide(int currentSheetIndex, ESheetSide currentSheetSide, out int nextIndex, out ESheetSide nextSide)
        {
            // Order is front then back of each sheet, then the next sheet's front. It returns
            // false with outputs unchanged at the back of the last sheet or on an empty
            // collection. Example: (2, Back) with 3 sheets gives false.
            if (sheetCollection.Count < 1 || 
                (currentSheetSide == ESheetSide.Back && 
                 currentSheetIndex + 1 >= sheetCollection.Count))
            {
                nextIndex = currentSheetIndex;
                nextSide = currentSheetSide;
                return false;
            }
            if (currentSheetSide == ESheetSide.Front)
            {
                nextIndex = currentSheetIndex;
                nextSide = ESheetSide.Back;
                return true;
            }
            nextIndex = currentSheetIndex + 1;
            nextSide = ESheetSide.Front;
            return true;
        }

        /// <summary>
        /// Move to the previous sheet side
        /// </summary>
        /// <param name="currentSheetIndex">The starting point sheet index</param>
        /// <param name="currentSheetSide">The starting point sheet side</param>
        /// <param name="nextIndex">The adjusted sheet index</param>
        /// <param name="nextSide">The adjusted sheet side</param>
        private bool MoveToPrevSheetSide(int currentSheetIndex, ESheetSide currentSheetSide, out int nextIndex, out ESheetSide nextSide)
        {
            // Mirror of the forward step: a back side goes to its own front, a front side goes to
            // the previous sheet's back. It fails at the front of sheet 0.
            if (sheetCollection.Count < 1 || (currentSheetSide == ESheetSide.Front && currentSheetIndex == 0))
            {
                nextIndex = currentSheetIndex;
                nextSide = currentSheetSide;
                return false;
            }
            if (currentSheetSide == ESheetSide.Back)
            {
                nextIndex = currentSheetIndex;
                nextSide = ESheetSide.Front;
                return true;
            }
            nextIndex = currentSheetIndex - 1;
            nextSide = ESheetSide.Back;
            return true;
        }

        #region [Event raisers]
        /// <summary>
        /// Raises the <see cref="LogicalPageNumberChanged"/> event
        /// </summary>
        protected void RaiseLogicalPageNumberChanged()
        {
            if (LogicalPageNumberChanged != null)
                LogicalPageNumberChanged(this, new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="SelectedIndexChanged"/> event
        /// </summary>
        protected void RaiseSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="TotalCountChanged"/> event
        /// </summary>
        protected void RaiseTotalCountChanged()
        {
            if (TotalCountChanged != null)
                TotalCountChanged(this, new EventArgs());
        }

        #endregion

        #region [Implementation of the IDisposable interface]
        /// <summary>
        /// Boolean used to track whether the object was already disposed
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Dispose method implementation
        /// </summary>
        public void Dispose()
        {
            // No finalizer exists, so GC.SuppressFinalize is not needed; the flag makes repeated
            // calls harmless.
            Dispose(true);
        }

        /// <summary>
        /// Method that is used to release allocated resources
        /// </summary>
        /// <param name="isDisposing">
        /// Flag that identifies wheter dispose method is being called explicitly 
        /// or by the Garbage Collector's finalizer
        /// </param>
        private void Dispose(bool isDisposing)
        {
            // don't dispose multiple times
            if (isDisposing && !isDisposed)
            {
                // dispose of managed resources
                sheetCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(HandleSheetCollectionChanged);
                
                // indicate that the instance has been disposed.
                isDisposed = true;
            }
        }
        #endregion
    }
}
