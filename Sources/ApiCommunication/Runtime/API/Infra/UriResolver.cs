/*
 * Builds the URI from the base URL, the lower-cased communicator name and the method name as
 * given; for example, base "X/" with communicator Shop and method Buy gives "X/shop/Buy".
 */
using System;
using ApiCommunication.Network;
using ColorGarden.Communication;

namespace ApiCommunication.API.Infra
{
    public class UriResolver : IApiUriResolver
    {
        private readonly CommunicationSettings _settings;

        public UriResolver(CommunicationSettings settings)
        {
            _settings = settings;
        }

        public Uri Resolve(RpcAddress rpc)
        {
            var communicator = rpc.ServerCommunicator.ToString().ToLowerInvariant();
            // TrimEnd prevents a double slash when BaseUrl ends with '/'; the result must be
            // absolute, or the Uri constructor throws.
            return new Uri($"{_settings.BaseUrl.TrimEnd('/')}/{communicator}/{rpc.MethodName}");
        }
    }
}
