// Stand-in for the AppsFlyer attribution SDK's IAppsFlyerConversionData: the listener of conversion data.
namespace AppsFlyerSDK
{
    public interface IAppsFlyerConversionData
    {
        void onConversionDataSuccess(string conversionData);
        void onConversionDataFail(string error);
    }
}
