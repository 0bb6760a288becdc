/*
 * Deserializes with Newtonsoft.Json, which throws a JsonException on malformed text.
 */
using Newtonsoft.Json;

namespace Core.Http
{
    public class JsonFormatter : IDtoFormatter
    {
        public T Deserialize<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
