/*
 * Collects sheets as pagination produces them and notifies listeners. AddNewSheet appends to the
 * collection, then raises NewSheetEvent with that sheet. Setting Completed to true raises
 * PaginationCompleteEvent. Sheets returns the live collection, so callers also see sheets added
 * later.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace PrintPreviewPaginatorLib
{
    public class PaginatedDocument
    {
        #region Private Varibles
        private Collection<Sheet> _sheets;
        private bool _completed;
        #endregion

        #region Public Events
        public event NewSheetEventDelegate NewSheetEvent;
        public event PaginationCompleteEventDelegate PaginationCompleteEvent;
        #endregion

        #region Constructors
        public PaginatedDocument()
        {
            _sheets = new Collection<Sheet>();
        }
        #endregion Constructors

        #region Public Properties
        public bool Completed
        {
            set
            {
                // Fires on every assignment of true, repeats included, and before _completed is
                // stored, so a handler that reads Completed still sees the previous value.
                if (value && PaginationCompleteEvent!=null)
                {
                    PaginationCompleteEvent();
                }
                _completed = value;
            }
            get
            {
                return _completed;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Adds a new sheet to the Paginated Document
        /// </summary>
        /// <param name="newSheet"></param>
        public void AddNewSheet(Sheet newSheet)
        {
            // The sheet is added before the event is raised, so handlers already find it in
            // Sheets.
            _sheets.Add(newSheet);
            if (NewSheetEvent != null)
            {
                NewSheetEventArgs newSheetEventArgs = new NewSheetEventArgs();
                newSheetEventArgs.NewSheet = newSheet;
                NewSheetEvent(newSheetEventArgs);
            }
        }

        /// <summary>
        /// Gets the sheets of the Paginated Document.
        /// </summary>
        public Collection<Sheet> Sheets
        {
            get { return _sheets; }
        }
        #endregion Public Methods
    }
}
