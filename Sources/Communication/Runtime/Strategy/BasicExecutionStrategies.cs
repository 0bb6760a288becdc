/*
 * Runs an async function and turns one chosen exception type into a fallback value, logging it as
 * a warning.
 */
using System;
using System.Threading.Tasks;
using XLog;

namespace Infra.Communication.Strategy
{
    public class BasicExecutionStrategies : IBasicExecutionStrategies
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BasicExecutionStrategies));

        /// <summary>
        /// Only TException and its subclasses are caught; any other exception propagates, and
        /// defaultValue falls back to default(T).
        /// </summary>
        public async Task<T> IgnoreException<TException, T>(Func<Task<T>> func, T defaultValue = default)
            where TException : Exception
        {
            try
            {
                return await func();
            }
            catch (TException e)
            {
                Log.Warn($"Ignored {e.GetType().Name}: {e.Message}");
                return defaultValue;
            }
        }
    }
}
