/*
 * Reads and writes the player's saved progress on the server through the request conveyor, using
 * the token of the current game session. Each call builds an RpcAddress for the user-data
 * communicator with the session token as a named parameter. It passes a body-producing delegate
 * and a JSON serializer to the conveyor and returns the conveyor's typed task. GetData sends a GET
 * with header placement and an empty field set, while SetData POSTs the progress wrapped in a
 * PlayerDataRequest.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Communication.Communicators;
using ColorGarden.Dto.PlayerData;
using ColorGarden.Player;
using Core.Http;
using Infra.Communication;
using Newtonsoft.Json;

namespace ColorGarden.Api
{
    public class PlayerDataApi : IPlayerDataApi
    {
        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _conveyor;

        public PlayerDataApi(GameSession gameSession, IRequestConveyor conveyor)
        {
            _gameSession = gameSession;
            _conveyor = conveyor;
        }

        public Task<PlayerDataResponse> GetData()
        {
            // Null-conditional read: with no user session the token is null, and that null is
            // still placed in the parameter dictionary.
            var sessionToken = _gameSession.UserSession?.SessionToken;
            // The body is handed over as a delegate, so the field set is created only when the
            // conveyor invokes it; here it carries no fields.
            object BodyProvider() => new UniformRequest()
                .Fields;
            
            RpcAddress rpc = new RpcAddress(
                    serverCommunicator: ServerCommunicator.UserData,
                    methodName: "get-user-data",
                    requestPlacement: RequestPlacement.Header,
                    httpMethod: HttpMethod.Get,
                    new()
                    {
                           { "sessionToken", sessionToken },
                    })
                .WithExpectNonSuccessStatusCode();

            return _conveyor.MakeRequest<PlayerDataResponse>(
                            rpc, BodyProvider, new RequestExecutionParams(false), JsonConvert.SerializeObject, "application/json")
                ;
        }

        public Task<SetPlayerDataResponse> SetData(PlayerProgressData data)
        {
            var sessionToken = _gameSession.UserSession?.SessionToken;
            // The progress object is wrapped under userData, and the session token is sent
            // alongside it in the body placement.
            object BodyProvider() => new PlayerDataRequest() { userData = data };
            
            RpcAddress rpc = new RpcAddress(
                    serverCommunicator: ServerCommunicator.UserData,
                    methodName: "set-user-data",
                    requestPlacement: RequestPlacement.Body,
                    httpMethod: HttpMethod.Post,
                    new()
                    {
                        { "sessionToken", sessionToken },
                    })
                .WithExpectNonSuccessStatusCode();

            return _conveyor.MakeRequest<SetPlayerDataResponse>(
                rpc, BodyProvider, new RequestExecutionParams(false), JsonConvert.SerializeObject, "application/json");
        }
    }
    
    public interface IPlayerDataApi
    {
        Task<PlayerDataResponse> GetData();
        Task<SetPlayerDataResponse> SetData(PlayerProgressData data);
    }
}
