/*
 * Carries the reason a pipeline shutdown was requested to Shutdown handlers; the reason is set at
 * construction and can later be overwritten.
 */
using System;

namespace WELTAREL.DeviceSimulation.Pipeline
{
    public class PipelineShutdownEventArgs : EventArgs
    {
        private PipelineShutdownReason m_shutdownReason;

        public PipelineShutdownEventArgs(PipelineShutdownReason reason)
        {
            m_shutdownReason = reason;
        }

        public PipelineShutdownReason Reason
        {
            get { return m_shutdownReason; }
            set { m_shutdownReason = value; }
        }
    }
}
