/*
 * Serializable settings that LoggingInitializer applies: a minimum log level, Debug unless
 * changed, and the names of groups to turn off.
 */
using System;
using System.Collections.Generic;
using XLog;

namespace Infra.Logging
{
    [Serializable]
    public class LoggerConfiguration
    {
        public LogLevel Level = LogLevel.Debug;
        public List<string> DisabledGroups = new List<string>();
    }
}
