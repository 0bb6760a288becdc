/*
 * Converts response text into an object of the requested type.
 */
namespace Core.Http
{
    public interface IDtoFormatter
    {
        T Deserialize<T>(string text);
    }
}
