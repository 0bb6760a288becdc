/*
 * The two HTTP verbs an RpcAddress can use.
 */
namespace Core.Http
{
    public enum HttpMethod
    {
        Get,
        Post
    }
}
