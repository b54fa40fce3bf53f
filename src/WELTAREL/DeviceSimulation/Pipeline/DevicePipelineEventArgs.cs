/*
 * Carries a single pipeline event value to event handlers; the value is set at construction and
 * can be replaced through Event.
 */
using System;

namespace WELTAREL.DeviceSimulation.Pipeline
{
    public class DevicePipelineEventArgs : EventArgs
    {
        DevicePipelineEvent m_event;

        public DevicePipelineEventArgs(DevicePipelineEvent pipelineEvent)
        {
            this.m_event = pipelineEvent;
        }

        public DevicePipelineEvent Event
        {
            get { return m_event; }
            set { m_event = value; }
        }
    }
}
