/*
 * A named logger that writes filtered lines to the console. Every public method funnels into Write
 * with a fixed level. Write drops the message if that level is below the manager's current Level
 * or if the group is disabled. Only some levels have overloads that take a group or an exception.
 */
using System;

namespace XLog
{
    public class Logger
    {
        private readonly string _name;
        private readonly LogManager _logManager;

        public Logger(string name, LogManager logManager)
        {
            _name = name;
            _logManager = logManager;
        }

        public void Trace(string message) => Write(LogLevel.Trace, null, message, null);

        public void Trace(LogGroup group, string message) => Write(LogLevel.Trace, group, message, null);

        public void Debug(string message) => Write(LogLevel.Debug, null, message, null);

        public void Debug(LogGroup group, string message) => Write(LogLevel.Debug, group, message, null);

        public void Info(string message) => Write(LogLevel.Info, null, message, null);

        public void Warn(string message) => Write(LogLevel.Warn, null, message, null);

        public void Warn(LogGroup group, string message, Exception exception = null) => Write(LogLevel.Warn, group, message, exception);

        public void Error(string message, Exception exception = null) => Write(LogLevel.Error, null, message, exception);

        private void Write(LogLevel level, LogGroup group, string message, Exception exception)
        {
            // Enum order decides the cut: with Level at Info, Debug (1) is below Info (2) and is
            // dropped. A null group never filters.
            if (level < _logManager.Level || group is { Enabled: false })
            {
                return;
            }

            var groupName = group == null ? string.Empty : $" [{group.Name}]";
            var exceptionText = exception == null ? string.Empty : $"{Environment.NewLine}{exception}";
            // Gives a line such as "14:05:09.123 [Warn] [Initialization] Auth: text", followed by
            // the exception text on a new line when one is given.
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [{level}]{groupName} {_name}: {message}{exceptionText}");
        }
    }
}
