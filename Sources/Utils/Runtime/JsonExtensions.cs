/*
 * Extension-method shorthands over Json.NET's JsonConvert with default settings; for example,
 * "5".DeserializeJson<int>() gives 5.
 */
using Newtonsoft.Json;

namespace Infra.Utils
{
    public static class JsonExtensions
    {
        public static T DeserializeJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
