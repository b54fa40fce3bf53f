/*
 * Wraps one device warning as a summary list item. Its text and visited flag live on the wrapped
 * warning. SelectWarning marks the warning visited and then runs the shared OpenWarningDetails
 * command with this item's index. The command is enabled only when OpenWarningDetails can execute
 * for that same index.
 */
using System.ComponentModel;
using System.Windows.Input;
using WELTAREL.DeviceSimulation;
using WELTAREL.PrintPreviewApp.Data;
using Localization;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class DeviceWarningSummaryItem : IWarningSummaryItem, INotifyPropertyChanged
    {
        private IDeviceWarning m_deviceWarning;
        private int m_deviceWarningIndex;
        /// <summary>
        /// Backing delegate for the explicit PropertyChanged accessors; OnPropertyChanged invokes
        /// it.
        /// </summary>
        private PropertyChangedEventHandler m_deviceWarningSummaryItemPropertyChanged;

        public EWarningType WarningType
        {
            get { return EWarningType.Device; }
        }

        public string Detail
        {
            get { return m_deviceWarning.ErrorSummary; }
        }

        public int DeviceWarningIndex
        {
            get { return m_deviceWarningIndex; }
        }

        public bool IsVisited
        {
            get { return m_deviceWarning.IsVisited; }
            // The setter does not compare before writing, so it notifies even when the value is
            // unchanged.
            set
            {
                m_deviceWarning.IsVisited = value;
                OnPropertyChanged(StringResources.PROPERTY_NAME_IS_VISITED);
            }
        }

        public ICommand SelectWarning { get; private set; }

        public DeviceWarningSummaryItem(IDeviceWarning deviceWarning, int id)
        {
            m_deviceWarning = deviceWarning;
            m_deviceWarningIndex = id;
            // The can-execute lambda captures the id argument, which is the same value stored in
            // m_deviceWarningIndex and passed on execution.
            SelectWarning = new AppCommand(param => SelectWarningImpl(),
                                           param => PrintPreviewCommands.OpenWarningDetails.CanExecute(id));
        }

        private void SelectWarningImpl()
        {
            // Setting IsVisited first means listeners see the visited change before the details
            // command runs.
            IsVisited = true; 
            PrintPreviewCommands.OpenWarningDetails.Execute(m_deviceWarningIndex);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_deviceWarningSummaryItemPropertyChanged += value; }
            remove { m_deviceWarningSummaryItemPropertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (m_deviceWarningSummaryItemPropertyChanged != null)
                m_deviceWarningSummaryItemPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
