/*
 * Says whether RPC parameters go into request headers or the JSON body.
 */
namespace Core.Http
{
    public enum RequestPlacement
    {
        Header,
        Body
    }
}
