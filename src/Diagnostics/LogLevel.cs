/*
 * Defines four log levels with explicit int values 0 to 3.
 */
namespace Diagnostics
{
    internal enum LogLevel : int
    {
        INFO = 0,
        DEBUG = 1,
        WARNING = 2,
        ERROR = 3
    }
}
