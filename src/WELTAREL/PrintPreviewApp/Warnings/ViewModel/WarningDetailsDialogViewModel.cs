/*
 * Builds the numbered list of device warnings for a warning-details dialog, but only when device
 * warnings are enabled in the global preview settings. Otherwise the list stays empty.
 */
using System.Collections.Generic;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    using System;

    public class WarningDetailsDialogViewModel : IDisposable
    {
        public List<DeviceWarningViewModel> FinishingWarnings { get; private set; }
        public int FinishingWarningsIndex { get; set; }

        private DeviceWarningList deviceWarningList;
        private WarningSettings settings;
        private bool isDisposed = false;

        public WarningDetailsDialogViewModel(DeviceWarningList deviceWarningList,  WarningSettings settings)
        {
            this.deviceWarningList = deviceWarningList;
            this.settings = settings;

            FinishingWarnings = new List<DeviceWarningViewModel>();

            if (PrintPreviewSettings.Warnings.DeviceWarnings.IsEnabled)
            {
                for (int i = 0; i < this.deviceWarningList.DeviceWarningsCollection.Count; i++)
                {
                    // Numbers are 1-based in collection order, so the first warning gets 1.
                    FinishingWarnings.Add(new DeviceWarningViewModel(this.deviceWarningList.DeviceWarningsCollection[i], i + 1));
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only marks the instance disposed; later calls change nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                isDisposed = true;
            }
        }
    }
}
