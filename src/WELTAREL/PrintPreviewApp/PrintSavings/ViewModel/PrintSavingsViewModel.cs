/*
 * Works out how much paper a print job saves, as the share of source pages that need no output
 * sheet, and exposes the figures for binding. The source page count comes from the XPS package
 * reader: it is taken once at construction and then raised by one on each new page event. The
 * output sheet count is read from the preview document's total whenever its sheet collection
 * changes or the document completes. In UpdateOnSpooling mode the percentage is recomputed on
 * every such change; in the other mode, only at construction when the document is missing or
 * complete, and again when it completes. Status turns Ready once the final figure is in, and the
 * view model closes the reader it obtained when it is disposed.
 */
namespace WELTAREL.PrintPreviewApp.PrintSavings.ViewModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;

    using WELTAREL.PreviewDocument;
    using WELTAREL.XpsDocument;

    public class PrintSavingsViewModel : INotifyPropertyChanged, IDisposable
    {
        public static string SavingsPropertyName = @"Savings";
        public static string OriginalPageCountPropertyName = @"OriginalPageCount";
        public static string OutputSheetCountPropertyName = @"OutputSheetCount";
        public static string StatusPropertyName = @"Status";

        private IXpsPackageReader reader = null;
        private IPreviewDocument previewDocument = null;

        private PrintSavingsUpdateMode updateMode = default(PrintSavingsUpdateMode);
        /// <summary>
        /// Starts at the enum's default value and is only ever set to Ready.
        /// </summary>
        private PrintSavingStatus status = default(PrintSavingStatus);

        private double savings = 0.0;
        private int originalPageCount = 0;
        private int outputSheetCount = 0;

        private string originalPageCountFormat = null;
        private string outputSheetCountFormat = null;

        private bool isDisposed = false;

        /// <summary>
        /// Calls getXpsReaderDelegate once and keeps the reader it returns. previewDocument may be
        /// null, in which case the output sheet count stays 0.
        /// </summary>
        public PrintSavingsViewModel(GetXpsPackageReaderDelegate getXpsReaderDelegate, IPreviewDocument previewDocument, PrintSavingsUpdateMode updateMode)
        {
            this.reader = getXpsReaderDelegate();
            this.updateMode = updateMode;

            if (previewDocument != null)
            {
                this.previewDocument = previewDocument;
            }

            this.reader.XpsPackageNewPageEvent += this.OnReaderStatusChanged;

            if (this.previewDocument != null)
            {
                this.previewDocument.SheetCollection.CollectionChanged += this.OnPreviewDocumentStatusChanged;
                this.previewDocument.DocumentCompleted += this.OnPreviewDocumentCompleted;
            }

            // Pages already in the package set the starting count, and each later new page event
            // adds one to it.
            if (this.reader.GetFixedDocumentSequenceUri() != null)
            {
                Uri[] pageUris = this.reader.GetFixedPageUriList(true);

                if (pageUris != null)
                {
                    this.OriginalPageCount = pageUris.Length;
                }
            }

            // The text properties fill these localized format strings with the counts.
            this.originalPageCountFormat = WELTAREL.PrintPreview.Localization.LocalizationData.Query(PrintSavingLocalizedStrings.KEY_PSV_0005);
            this.outputSheetCountFormat = WELTAREL.PrintPreview.Localization.LocalizationData.Query(PrintSavingLocalizedStrings.KEY_PSV_0006);

            if (this.previewDocument != null)
            {
                this.OutputSheetCount = this.previewDocument.TotalSheetCount;
            }
            else
            {
                this.OutputSheetCount = 0;
            }

            // Without a preview document, or with one that has already completed, no
            // DocumentCompleted event will follow, so the figure is computed now even outside
            // UpdateOnSpooling mode.
            if (this.updateMode == PrintSavingsUpdateMode.UpdateOnSpooling || this.previewDocument == null || this.previewDocument.IsDocumentCompleted)
            {
                this.UpdateSavings();
            }

            // A document that completed before this view model subscribed raises no further
            // DocumentCompleted, so its final figure is marked ready here.
            if (this.previewDocument != null && this.previewDocument.IsDocumentCompleted)
            {
                this.Status = PrintSavingStatus.Ready;
            }
        }

        /// <summary>
        /// Uses UpdateOnSpooling mode.
        /// </summary>
        public PrintSavingsViewModel(GetXpsPackageReaderDelegate getXpsReaderDelegate, IPreviewDocument previewDocument)
            : this(getXpsReaderDelegate, previewDocument, PrintSavingsUpdateMode.UpdateOnSpooling)
        {
        }

        /// <summary>
        /// Percentage of source pages saved, set by UpdateSavings; it is negative when the output
        /// needs more sheets than there are pages.
        /// </summary>
        public double Savings
        {
            get
            {
                return this.savings;
            }

            private set
            {
                if (this.savings != value)
                {
                    this.savings = value;

                    this.OnPropertyChanged(PrintSavingsViewModel.SavingsPropertyName);
                }
            }
        }

        public int OriginalPageCount
        {
            get
            {
                return this.originalPageCount;
            }

            private set
            {
                // Besides its own name, the change is raised for OriginalPageCountText, whose
                // value is formatted from this count.
                if (this.originalPageCount != value)
                {
                    this.originalPageCount = value;
                    this.OnPropertyChanged(PrintSavingsViewModel.OriginalPageCountPropertyName);
                    this.OnPropertyChanged(nameof(this.OriginalPageCountText));
                }
            }
        }

        public String OriginalPageCountText
        {
            get
            {
                return string.Format(this.originalPageCountFormat, this.OriginalPageCount);
            }
        }

        public int OutputSheetCount
        {
            get
            {
                return this.outputSheetCount;
            }

            private set
            {
                // Also raises the change for OutputSheetCountText, which is formatted from this
                // count.
                if (this.outputSheetCount != value)
                {
                    this.outputSheetCount = value;
                    this.OnPropertyChanged(PrintSavingsViewModel.OutputSheetCountPropertyName);
                    this.OnPropertyChanged(nameof(this.OutputSheetCountText));
                }
            }
        }

        public String OutputSheetCountText
        {
            get
            {
                return string.Format(this.outputSheetCountFormat, this.OutputSheetCount);
            }
        }

        public PrintSavingStatus Status
        {
            get
            {
                return this.status;
            }

            private set
            {
                if (this.status != value)
                {
                    this.status = value;
                    this.OnPropertyChanged(PrintSavingsViewModel.StatusPropertyName);
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Does its work once: later calls find isDisposed set and do nothing. It unsubscribes from
        /// the reader and the document before closing the reader and dropping the reference to it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    // Dispose managed resources
                    this.reader.XpsPackageNewPageEvent -= this.OnReaderStatusChanged;

                    if (this.previewDocument != null)
                    {
                        this.previewDocument.SheetCollection.CollectionChanged -= this.OnPreviewDocumentStatusChanged;
                        this.previewDocument.DocumentCompleted -= this.OnPreviewDocumentCompleted;
                    }

                    this.reader.CloseReader();

                    this.reader = null;
                    this.isDisposed = true;
                }
            }
        }

        private void UpdateSavings()
        {
            if (this.OriginalPageCount > 0)
            {
                // Example: 10 source pages printed on 4 sheets give (10 − 4) / 10 × 100 = 60, and
                // 4 pages on 6 sheets give −50. With no source pages the figure is 0, so there is
                // no division by zero.
                this.Savings = (double)(this.OriginalPageCount - this.OutputSheetCount) / (double)this.OriginalPageCount * 100.0;
            }
            else
            {
                this.Savings = 0.0;
            }
        }

        #region Event Handler
        // Handle event from PreviewDocument
        private void OnPreviewDocumentCompleted(object sender, EventArgs e)
        {
            if (this.previewDocument != null)
            {
                // Read numbers before status change
                this.OutputSheetCount = this.previewDocument.TotalSheetCount;
            }
            else
            {
                this.OutputSheetCount = 0;
            }

            // Computed whatever the update mode, since completion brings the final sheet count.
            this.UpdateSavings();

            // Make sure calculate is finished before trigger this.
            this.Status = PrintSavingStatus.Ready;
        }


        /// <summary>
        /// Keeps the sheet count current while the document is being built; the percentage follows
        /// only in UpdateOnSpooling mode.
        /// </summary>
        private void OnPreviewDocumentStatusChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.previewDocument != null)
            {
                this.OutputSheetCount = this.previewDocument.TotalSheetCount;
            }
            else
            {
                this.OutputSheetCount = 0;
            }

            if (this.updateMode == PrintSavingsUpdateMode.UpdateOnSpooling)
            {
                this.UpdateSavings();
            }
        }

        // Handle event from XpsReader
        private void OnReaderStatusChanged(object sender, XpsPackageNewPageEventArgs e)
        {
            // Each event adds exactly one page, whatever the event data holds.
            this.OriginalPageCount++;

            if (this.updateMode == PrintSavingsUpdateMode.UpdateOnSpooling)
            {
                this.UpdateSavings();
            }
        }

        #endregion
    }
}
