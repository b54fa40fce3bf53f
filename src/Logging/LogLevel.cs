/*
 * Log severity names, valued 0 to 3 in declaration order.
 */
namespace Logging
{
	internal enum LogLevel
	{
		INFO,
		DEBUG,
		WARNING,
		ERROR
	}
}
