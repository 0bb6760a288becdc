/*
 * Contract for fetching AppsFlyer conversion data asynchronously and reading the AppsFlyer id.
 */
using System.Threading.Tasks;
using JellyTools.Appsflyer;

namespace ColorGarden.Initialization.Service
{
    public interface IAppsFlyerService 
    {
        Task<AppsflyerConversionData> GetAppsflyerConversionData();

        string GetAppsFlyerId();
    }
}
