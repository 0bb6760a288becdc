// Stand-in for the AppsFlyer attribution SDK's AppsFlyer: an install id kept per install, and organic conversion data called back on start.
using System;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        private const string IdKey = "AppsFlyerSDK.Id";

        private static IAppsFlyerConversionData _listener;

        public static void initSDK(string devKey, string appId, IAppsFlyerConversionData listener)
        {
            _listener = listener;
        }

        public static void startSDK()
        {
            var firstLaunch = !PlayerPrefs.HasKey(IdKey);

            if (firstLaunch)
            {
                PlayerPrefs.SetString(IdKey, $"{DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()}-{Guid.NewGuid():N}");
                PlayerPrefs.Save();
            }

            _listener?.onConversionDataSuccess(
                $"{{\"af_status\":\"Organic\",\"is_first_launch\":{(firstLaunch ? "true" : "false")}}}");
        }

        public static string getAppsFlyerId() => PlayerPrefs.GetString(IdKey, null);
    }
}
