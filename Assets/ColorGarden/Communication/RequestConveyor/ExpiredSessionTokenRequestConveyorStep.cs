/*
 * A conveyor step that recovers from auth error responses by logging in again and replaying the
 * request once. Requests flagged as auth requests are excluded, so a failing login call is never
 * retried here. The login service is supplied after construction through SetLoginExecutor, and it
 * must be set before any non-auth request meets an auth error.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using ColorGarden.Player;
using Infra.Communication;

namespace ColorGarden.Communication.RequestConveyor
{
    public class ExpiredSessionTokenRequestConveyorStep : IRequestConveyorStep
    {
        private const string SessionTokenParameter = "sessionToken";

        private readonly GameSession _gameSession;
        private ILoginService _loginExecutor;

        public ExpiredSessionTokenRequestConveyorStep(GameSession gameSession)
        {
            _gameSession = gameSession;
        }

        public void SetLoginExecutor(ILoginService loginExecutor)
        {
            _loginExecutor = loginExecutor;
        }

        public async Task<T> Execute<T>(RpcAddress rpc, RequestExecutionParams executionParams,
            Func<RpcAddress, Task<T>> next)
        {
            try
            {
                return await next(rpc);
            }
            catch (ApiResponseException exception) when (!executionParams.IsAuthRequest
                                                         && ResponseErrorCode.AuthErrors.Contains(exception.ErrorCode))
            {
                // If re-authentication fails, the original ApiResponseException is rethrown. If it
                // succeeds, control leaves the catch and falls through to the replay below.
                if (!await _loginExecutor.Authenticate())
                {
                    throw;
                }
            }

            // The token is replaced only when the address already carries a sessionToken
            // parameter, and the new value is read from the game session after login.
            var renewed = rpc.Parameters.ContainsKey(SessionTokenParameter)
                ? rpc.WithParameter(SessionTokenParameter, _gameSession.UserSession.SessionToken)
                : rpc;

            // This line is reached only after a successful re-login, and it is a single extra
            // attempt, so a second failure propagates to the caller.
            return await next(renewed);
        }
    }
}
