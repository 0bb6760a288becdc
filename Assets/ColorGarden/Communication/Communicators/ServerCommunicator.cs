/*
 * Names the server communicators that an RPC address can target.
 */
namespace ColorGarden.Communication.Communicators
{
    public enum ServerCommunicator
    {
        Login,
        UserData
    }
}
