/*
 * Holds a static log level starting at INFO and a static lock object.
 */
namespace Logging
{
    internal sealed class SharedStateHolder
    {
        private static LogLevel s_logLevel = LogLevel.INFO;
        private static object s_syncRoot = new object();

        public SharedStateHolder()
        {
        }
    }
}
