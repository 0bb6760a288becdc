namespace JellyTools.Appsflyer
{
    public class AppsflyerConversionData
    {
        public string af_status;
        public string media_source;
        public string campaign;
        public bool is_first_launch;
    }
}
