/*
 * Shared static log groups; All returns them in a new array on each read, so LoggingInitializer
 * can enable or disable each one.
 */
using System.Collections.Generic;
using XLog;

namespace Infra.Logging
{
    public class LogGroups
    {
        public static readonly LogGroup Initialization = new LogGroup(nameof(Initialization));
        public static readonly LogGroup Authentification = new LogGroup(nameof(Authentification));

        public IEnumerable<LogGroup> All => new[] { Initialization, Authentification };
    }
}
