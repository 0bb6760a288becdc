/*
 * Sends the Android registration call to the login communicator and returns the parsed
 * registration response. It gives the request conveyor an address, a body factory and JSON
 * serialization, so any steps the conveyor applies run before the request reaches the network.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using ColorGarden.Communication.Authentication.Standalone;
using ColorGarden.Communication.Communicators;
using ColorGarden.Dto.Authentication;
using ColorGarden.ModelConverter;
using Newtonsoft.Json;

namespace ColorGarden.Communication.Authentication.Android
{
    public class StandaloneAndroidRegistrationServiceApi : IStandaloneRegistrationServiceApi
    {
        /// <summary>
        /// This address is built once and reused for every registration call.
        /// </summary>
        private static readonly RpcAddress RegisterRpc =
            new RpcAddress(ServerCommunicator.Login, "register")
                .WithExpectNonSuccessStatusCode();

        private readonly AndroidRegisterRequestFactory _requestFactory;
        private readonly IRequestConveyor _conveyor;

        public StandaloneAndroidRegistrationServiceApi(AndroidRegisterRequestFactory requestFactory,
            IRequestConveyor conveyor)
        {
            _requestFactory = requestFactory;
            _conveyor = conveyor;
        }

        public Task<RegistrationResponse> Register()
        {
            return _conveyor.MakeRequest<RegistrationResponse>(
                RegisterRpc,
                _requestFactory.Create,
                new RequestExecutionParams(false, true),
                JsonConvert.SerializeObject, "application/json");
        }
    }
}
