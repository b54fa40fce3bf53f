/*
 * Lets a view step between pages that carry page warnings and shows whether finishing or page
 * warnings exist. It reads device warnings from a DeviceWarningList and page warnings from the
 * list the analyzer held at construction. It turns their add and remove events into
 * PropertyChanged notifications for the three existence properties. The previous and next commands
 * search the warning page numbers around the page editor's displayed logical page, mark the target
 * page's warnings visited and move the editor there. Each command is enabled only while the editor
 * is Ready and such a page exists. Dispose detaches the event handlers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using WELTAREL.DeviceSimulation.Pipeline;
using PageEditorLib;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.Warnings;
using Loc = WELTAREL.PrintPreview.Localization.LocalizationData;

namespace WarningNavigation
{
    internal partial class WarningNavigator : INotifyPropertyChanged, IDisposable
    {
        #region Field

        /// <summary>
        /// Source of the displayed page number that navigation reads and sets, and of the status
        /// that gates both commands.
        /// </summary>
        private IPageEditor pageEditor;

        private DeviceWarningList deviceWarnings;
        private PageWarningAnalyzer analyzer;
        private PageWarningList pageWarnings;

        private bool disposed;

        #endregion Fields

        #region Constructor

        public WarningNavigator(IPageEditor pageEditor, DeviceWarningList deviceWarnings, PageWarningAnalyzer pageWarningsAnalyzer)
        {
            this.pageEditor = pageEditor;
            this.deviceWarnings = deviceWarnings;
            this.analyzer = pageWarningsAnalyzer;
            this.pageWarnings = analyzer.PageWarnings;

            // For device warnings only additions are watched, so IsFinishingWarningExist is raised
            // again only when one is added.
            deviceWarnings.WarningAdded += new EventHandler<DeviceWarningAddedEventArgs>(deviceWarnings_WarningAdded);
            pageWarnings.WarningAdded += new EventHandler<PageWarningAddedEventArgs>(pageWarnings_WarningAdded);
            pageWarnings.WarningRemoved += new EventHandler<PageWarningRemovedEventArgs>(pageWarnings_WarningRemoved);

            // Command
            this.PrevWarningCommand
                = new AppCommand(
                    (param) =>
                    {
                        ExecutePrevWarning();
                    },
                    (param) =>
                    {
                        return CanExecutePrevWarning();
                    });
            this.NextWarningCommand
                = new AppCommand(
                    (param) =>
                    {
                        ExecuteNextWarning();
                    },
                    (param) =>
                    {
                        return CanExecuteNextWarning();
                    });
        }

        #endregion Constructor

        #region Properties

        public ICommand PrevWarningCommand { get; private set; }

        public ICommand NextWarningCommand { get; private set; }

        /// <summary>
        /// Returns one of two fixed strings rather than a bool: "APPLICATION_SUPPORTED" when a
        /// finishing warning exists.
        /// </summary>
        public string IsFinishingWarningExist
        {
            get { return (!hasFinishingWarning) ? "APPLICATION_NOT_SUPPORTED" : "APPLICATION_SUPPORTED"; }
        }
        public string IsPageWarningExist
        {
            get { return (!hasPageWarning) ? "APPLICATION_NOT_SUPPORTED" : "APPLICATION_SUPPORTED"; }
        }

        public bool IsWarningExist
        {
            get
            {
                return hasFinishingWarning || hasPageWarning;
            }
        }

        #endregion Properties

        #region IDisposable

        #region Implemention of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Members

        /// <summary>
        /// Each must equal the name of the property it announces, or bound views are not refreshed.
        /// </summary>
        private const string IsFinishingWarningExistPropertyName = "IsFinishingWarningExist";
        private const string IsPageWarningExistPropertyName = "IsPageWarningExist";
        private const string IsWarningExistPropertyName = "IsWarningExist";

        /// <summary>
        /// True once the device simulation has reported a finishing warning.
        /// </summary>
        private bool hasFinishingWarning
        {
            get { return deviceWarnings.DeviceWarningsCollection.Count > 0; }
        }

        /// <summary>
        /// True while at least one page carries a page warning.
        /// </summary>
        private bool hasPageWarning
        {
            get { return pageWarnings.PageWarnings.Count > 0; }
        }

        private void deviceWarnings_WarningAdded(object sender, DeviceWarningAddedEventArgs e)
        {
            OnPropertyChanged(IsFinishingWarningExistPropertyName);
            OnPropertyChanged(IsWarningExistPropertyName);
        }

        private void pageWarnings_WarningAdded(object sender, PageWarningAddedEventArgs e)
        {
            OnPropertyChanged(IsPageWarningExistPropertyName);
            OnPropertyChanged(IsWarningExistPropertyName);
        }

        private void pageWarnings_WarningRemoved(object sender, PageWarningRemovedEventArgs e)
        {
            OnPropertyChanged(IsPageWarningExistPropertyName);
            OnPropertyChanged(IsWarningExistPropertyName);
        }

        /// <summary>
        /// The nearest page before the displayed one that carries a page warning, or -1.
        /// </summary>
        private int GetPrevWarningPage()
        {
            // Keeps the largest page number below the current one. With warnings on pages 2, 5 and
            // 9 and page 6 shown, 2 and 5 qualify and 5 is returned; with page 2 shown, nothing
            // qualifies and -1 is returned.
            int current = pageEditor.CurrentDisplayedLogicalPageNumber;
            int found = -1;
            foreach (int pageNumber in pageWarnings.PageWarnings.Keys)
            {
                if (pageNumber < current && pageNumber > found)
                {
                    found = pageNumber;
                }
            }
            return found;
        }

        /// <summary>
        /// The nearest page after the displayed one that carries a page warning, or -1.
        /// </summary>
        private int GetNextWarningPage()
        {
            // The first key above the current page is taken, then any smaller key above it
            // replaces it. With pages 2, 5 and 9 and page 4 shown, 5 is returned; with page 9
            // shown, -1 is returned. Every key is checked, so their order does not matter.
            int current = pageEditor.CurrentDisplayedLogicalPageNumber;
            int found = -1;
            foreach (int pageNumber in pageWarnings.PageWarnings.Keys)
            {
                if (pageNumber > current && (found == -1 || pageNumber < found))
                {
                    found = pageNumber;
                }
            }
            return found;
        }

        /// <summary>
        /// Shows the page and marks its warnings as seen, as selecting it in the warning summary
        /// does.
        /// </summary>
        private void GoToWarningPage(int pageNumber)
        {
            // The page number comes from the keys just scanned, so when called from the two
            // Execute methods the lookup finds an entry.
            foreach (IPageWarning pageWarning in pageWarnings.PageWarnings[pageNumber])
            {
                pageWarning.IsVisited = true;
            }
            pageEditor.CurrentDisplayedLogicalPageNumber = pageNumber;
        }

        private void ExecutePrevWarning()
        {
            int pageNumber = GetPrevWarningPage();
            // Execute does not rely on CanExecute having run; -1 means there is no such page, and
            // then nothing happens.
            if (pageNumber != -1)
            {
                GoToWarningPage(pageNumber);
            }
        }

        private bool CanExecutePrevWarning()
        {
            // Each query scans every warning page, so the cost grows with the number of pages that
            // carry warnings.
            return pageEditor.Status == PageEditorStatus.Ready && GetPrevWarningPage() != -1;
        }

        private void ExecuteNextWarning()
        {
            int pageNumber = GetNextWarningPage();
            if (pageNumber != -1)
            {
                GoToWarningPage(pageNumber);
            }
        }

        private bool CanExecuteNextWarning()
        {
            return pageEditor.Status == PageEditorStatus.Ready && GetNextWarningPage() != -1;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Unsubscribes from the warning lists, which outlive this navigator.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // The flag makes a second call do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // A new delegate removes the one added in the constructor because delegates
                    // compare equal by target and method.
                    deviceWarnings.WarningAdded -= new EventHandler<DeviceWarningAddedEventArgs>(deviceWarnings_WarningAdded);
                    pageWarnings.WarningAdded -= new EventHandler<PageWarningAddedEventArgs>(pageWarnings_WarningAdded);
                    pageWarnings.WarningRemoved -= new EventHandler<PageWarningRemovedEventArgs>(pageWarnings_WarningRemoved);
                }
                disposed = true;
            }
        }

        #endregion
    }
}
