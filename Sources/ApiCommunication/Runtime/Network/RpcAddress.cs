/*
 * Describes one remote call: the target communicator, method name, where parameters go, HTTP verb,
 * string parameters, and whether a non-success reply carries a JSON error body. By default it is a
 * POST with Body placement and no parameters.
 */
using System.Collections.Generic;
using ColorGarden.Communication.Communicators;
using Core.Http;

namespace ApiCommunication.Network
{
    public class RpcAddress
    {
        public ServerCommunicator ServerCommunicator { get; }
        public string MethodName { get; }
        public RequestPlacement RequestPlacement { get; }
        public HttpMethod HttpMethod { get; }
        public IReadOnlyDictionary<string, string> Parameters { get; }
        public bool ExpectNonSuccessStatusCode { get; private set; }

        public RpcAddress(ServerCommunicator serverCommunicator, string methodName,
            RequestPlacement requestPlacement = RequestPlacement.Body, HttpMethod httpMethod = HttpMethod.Post,
            Dictionary<string, string> parameters = null)
        {
            ServerCommunicator = serverCommunicator;
            MethodName = methodName;
            RequestPlacement = requestPlacement;
            HttpMethod = httpMethod;
            // A null dictionary becomes an empty one, so callers can always iterate Parameters.
            Parameters = parameters ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Sets the flag on this same instance and returns it, so every holder of this address sees
        /// the change.
        /// </summary>
        public RpcAddress WithExpectNonSuccessStatusCode()
        {
            ExpectNonSuccessStatusCode = true;
            return this;
        }

        /// <summary>
        /// Returns a new address with the parameter added or replaced, leaving the original's
        /// parameters as they were; the expect flag is copied through the initializer, which can
        /// reach the private setter.
        /// </summary>
        public RpcAddress WithParameter(string name, string value)
        {
            var parameters = new Dictionary<string, string>(Parameters) { [name] = value };

            return new RpcAddress(ServerCommunicator, MethodName, RequestPlacement, HttpMethod, parameters)
            {
                ExpectNonSuccessStatusCode = ExpectNonSuccessStatusCode
            };
        }
    }
}
