/*
 * A thin wrapper that deserializes JSON text into T with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace JellyTools.Utils
{
    public static class JsonUtil
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
