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

        private IPageEditor pageEditor;

        private DeviceWarningList deviceWarnings;
        private PageWarningAnalyzer analyzer;
        private PageWarningList pageWarnings;

        private bool disposed;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Keeps the page warning list from the analyzer and listens for added device warnings and
        /// for page warnings being added or removed.
        /// </summary>
        public WarningNavigator(IPageEditor pageEditor, DeviceWarningList deviceWarnings, PageWarningAnalyzer pageWarningsAnalyzer)
        {
            this.pageEditor = pageEditor;
            this.deviceWarnings = deviceWarnings;
            this.analyzer = pageWarningsAnalyzer;
            this.pageWarnings = analyzer.PageWarnings;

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

        public string IsFinishingWarningExist
        {
            // Returns a resource key string, not a bool, so the bound view can select a localized
            // state.
            get { return (!hasFinishingWarning) ? "APPLICATION_NOT_SUPPORTED" : "APPLICATION_SUPPORTED"; }
        }
        public string IsPageWarningExist
        {
            get { return (!hasPageWarning) ? "APPLICATION_NOT_SUPPORTED" : "APPLICATION_SUPPORTED"; }
        }

        /// <summary>
        /// True if there is either a finishing warning or a page warning.
        /// </summary>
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
    }
}
