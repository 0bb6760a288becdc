/*
 * Applies a LoggerConfiguration to the process-wide LogManager.Default level and to each given
 * group. Group names must match exactly, and any group not listed is set enabled again, even if it
 * was off before.
 */
using XLog;

namespace Infra.Logging
{
    public class LoggingInitializer
    {
        private readonly LoggerConfiguration _configuration;

        public LoggingInitializer(LoggerConfiguration configuration)
        {
            _configuration = configuration;
        }

        public void Initialize(LogGroups logGroups)
        {
            LogManager.Default.Level = _configuration.Level;

            foreach (var group in logGroups.All)
            {
                group.Enabled = !_configuration.DisabledGroups.Contains(group.Name);
            }
        }
    }
}
