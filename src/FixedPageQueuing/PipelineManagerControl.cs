/*
 * Relays shutdown requests to Shutdown subscribers, passing the requester as sender and wrapping
 * the reason; with no subscribers a request does nothing.
 */
using System;
using WELTAREL.DeviceSimulation.Pipeline;

namespace FixedPageQueuing
{
    internal class PipelineManagerControl : IPrinterDevicePipelineManagerControl
    {
        public event EventHandler<PipelineShutdownEventArgs> Shutdown;

        public void RequestShutdown(object requestOwner, PipelineShutdownReason reason)
        {
            if (Shutdown != null)
            {
                Shutdown(requestOwner, new PipelineShutdownEventArgs(reason));
            }
        }
    }
}
