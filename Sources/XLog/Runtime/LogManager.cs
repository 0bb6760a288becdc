/*
 * Holds the minimum level, Trace unless set. Its loggers read that level on every write, so a
 * change applies immediately.
 */
namespace XLog
{
    public class LogManager
    {
        public static LogManager Default { get; } = new LogManager();

        public LogLevel Level { get; set; } = LogLevel.Trace;

        public Logger GetLogger(string name)
        {
            return new Logger(name, this);
        }
    }
}
