/*
 * Initialization service that only logs that analytics is initialized and completes at once; it
 * sets up no analytics state.
 */
using System.Threading;
using System.Threading.Tasks;
using Infra.Core;
using XLog;

namespace ColorGarden.Initialization.Service
{
    public class AnalyticsInitializeService : IService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AnalyticsInitializeService));

        public Task Initialize(CancellationToken stopToken)
        {
            Log.Info("Analytics initialized");
            return Task.CompletedTask;
        }
    }
}
