/*
 * Builds a fresh request pipeline for each call by wrapping the raw network send in every conveyor
 * step, then starts it with the given address. Each step wraps the one built before it, so the
 * last array entry runs first: repeat, then expired-session, then enable-communication, then the
 * actual send.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;

namespace ColorGarden.Communication.RequestConveyor
{
    public class Requester : IRequestConveyor
    {
        private readonly ApiRequestManager _requestManager;
        private readonly IRequestConveyorStep[] _steps;

        public Requester(ApiRequestManager requestManager,
            EnableCommunicationConveyorStep enableCommunicationStep,
            ExpiredSessionTokenRequestConveyorStep expiredSessionTokenStep,
            RepeatRequestConveyorStep repeatStep)
        {
            _requestManager = requestManager;
            _steps = new IRequestConveyorStep[] { enableCommunicationStep, expiredSessionTokenStep, repeatStep };
        }

        public Task<T> MakeRequest<T>(RpcAddress rpc, Func<object> bodyProvider,
            RequestExecutionParams executionParams, Func<object, string> serializer, string contentType)
        {
            Func<RpcAddress, Task<T>> send = address =>
                _requestManager.Send<T>(address, bodyProvider, serializer, contentType);

            foreach (var step in _steps)
            {
                // Copying send into a local is required. If the lambda captured send directly, it
                // would see the reassigned value and call itself recursively.
                var next = send;
                send = address => step.Execute(address, executionParams, next);
            }

            return send(rpc);
        }
    }
}
