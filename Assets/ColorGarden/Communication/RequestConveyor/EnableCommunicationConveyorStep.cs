/*
 * A request conveyor step that fails fast when the network monitor reports the device offline. In
 * that case it throws NoInternetException naming the RPC method and does not call the rest of the
 * chain. When the device is online it passes the address on unchanged.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Network;
using Infra.Communication.Exceptions;

namespace ColorGarden.Communication.RequestConveyor
{
    public class EnableCommunicationConveyorStep : IRequestConveyorStep
    {
        private readonly INetworkStatusMonitor _networkStatusMonitor;

        public EnableCommunicationConveyorStep(INetworkStatusMonitor networkStatusMonitor)
        {
            _networkStatusMonitor = networkStatusMonitor;
        }

        public async Task<T> Execute<T>(RpcAddress rpc, RequestExecutionParams executionParams,
            Func<RpcAddress, Task<T>> next)
        {
            // In Requester this step is innermost, so this exception passes up through the
            // expired-session step to the repeat step, which may retry the call.
            if (!_networkStatusMonitor.IsOnline)
            {
                throw new NoInternetException($"No internet connection for {rpc.MethodName}");
            }

            return await next(rpc);
        }
    }
}
