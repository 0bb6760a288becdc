/*
 * Counts any Unity reachability other than NotReachable as online.
 */
using UnityEngine;

namespace Core.Network
{
    public class NetworkStatusMonitor : INetworkStatusMonitor
    {
        public bool IsOnline => Application.internetReachability != NetworkReachability.NotReachable;
    }
}
