/*
 * Starts the AppsFlyer SDK during service initialization, registering itself as the conversion
 * data listener. It exposes the conversion result as a task. Callers of GetAppsflyerConversionData
 * wait until the SDK reports success, which yields the deserialized data, or failure, which yields
 * null.
 */
using System.Threading;
using System.Threading.Tasks;
using AppsFlyerSDK;
using JellyTools.Appsflyer;
using Infra.Core;
using Newtonsoft.Json;
using XLog;

namespace ColorGarden.Initialization.Service
{
    public class AppsFlyerService : IService, IAppsFlyerService, IAppsFlyerConversionData
    {
        private const string DevKey = "ColorGardenDevKey";
        private const string AppId = "com.jellybtn.colorgarden";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppsFlyerService));

        /// <summary>
        /// This completes at most once. TrySetResult ignores any later callback, so a second
        /// conversion report does not change the result.
        /// </summary>
        private readonly TaskCompletionSource<AppsflyerConversionData> _conversionData =
            new TaskCompletionSource<AppsflyerConversionData>();

        public Task Initialize(CancellationToken stopToken)
        {
            // Initialize returns before any conversion data arrives; the task above completes
            // later, from the SDK callbacks.
            AppsFlyer.initSDK(DevKey, AppId, this);
            AppsFlyer.startSDK();
            return Task.CompletedTask;
        }

        public Task<AppsflyerConversionData> GetAppsflyerConversionData()
        {
            return _conversionData.Task;
        }

        public string GetAppsFlyerId()
        {
            return AppsFlyer.getAppsFlyerId();
        }

        public void onConversionDataSuccess(string conversionData)
        {
            Log.Info($"Conversion data: {conversionData}");
            _conversionData.TrySetResult(JsonConvert.DeserializeObject<AppsflyerConversionData>(conversionData));
        }

        public void onConversionDataFail(string error)
        {
            Log.Error($"Conversion data failed: {error}");
            _conversionData.TrySetResult(null);
        }
    }
}
