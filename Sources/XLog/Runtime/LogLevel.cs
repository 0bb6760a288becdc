/*
 * Severities in ascending order from Trace; Logger drops any message below the manager's Level.
 */
namespace XLog
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error
    }
}
