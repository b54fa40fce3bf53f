using System;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// Produces IXpsData and reports progress through the three events below.
    /// </summary>
    public interface IXpsDataGenerator
    {
        // Start:      blocking, synchronous call
        // StartAsync: non-blocking, asynchronous call
        IXpsData Start();

        // non-blocking asynchronous call
        IXpsData StartAsync();

        // cancel (if possible) the task in execution
        void Cancel();

        /// <summary>
        /// Raised when generation has been initialised.
        /// </summary>
        event EventHandler<XpsDataGeneratorInitializeEventArgs> InitializedEvent;

        /// <summary>
        /// Raised when a Cancel request has taken effect.
        /// </summary>
        event EventHandler<XpsDataGeneratorCancelledEventArgs> CancelledEvent;

        /// <summary>
        /// Raised when generation finishes.
        /// </summary>
        event EventHandler<XpsDataGeneratorCompleteEventArgs> CompletedEvent;
    }
}
