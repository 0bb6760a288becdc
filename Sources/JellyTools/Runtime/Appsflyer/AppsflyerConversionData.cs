/*
 * Conversion data fields whose snake_case names match the incoming JSON keys.
 */
namespace JellyTools.Appsflyer
{
    public class AppsflyerConversionData
    {
        public string af_status;
        public bool is_first_launch;
    }
}
