/*
 * Reports whether the device currently has network connectivity.
 */
namespace Core.Network
{
    public interface INetworkStatusMonitor
    {
        bool IsOnline { get; }
    }
}
