namespace Diagnostics
{
    /// <summary>
    /// Holds a process-wide log level and lock as static fields; the constructor creates no
    /// per-instance state.
    /// </summary>
    internal sealed class LogSettings
    {
        public LogSettings()
        {
        }

        /// <summary>
        /// Configured log level
        /// </summary>
        private static LogLevel logLevel = LogLevel.INFO;

        /// <summary>
        /// Lock object to guard Log operations
        /// </summary>
        private static object logLock = new object();


    }
}
