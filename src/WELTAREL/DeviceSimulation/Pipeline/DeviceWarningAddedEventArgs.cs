/*
 * Event data that carries a single IDeviceWarning, which only the constructor assigns.
 */
using System;

namespace WELTAREL.DeviceSimulation.Pipeline
{
    public class DeviceWarningAddedEventArgs : EventArgs
    {
        public IDeviceWarning Warning { get; private set; }

        public DeviceWarningAddedEventArgs(IDeviceWarning warning)
        {
            Warning = warning;
        }
    }
}
