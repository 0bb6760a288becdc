/*
 * Obtains a user session and stores it both in the game session and in local storage. If the game
 * session already holds a refresh token, the service tries a refresh first. Any exception during
 * refresh falls back to the full flow: registering, then logging in with the returned login token.
 * Exceptions thrown by that full flow are not caught here and propagate out of Authenticate.
 */
using System.Threading.Tasks;
using ColorGarden.Authentication.Api;
using ColorGarden.Player;
using Infra.Communication;
using Infra.Core;
using Infra.Logging;
using XLog;

namespace ColorGarden.Communication.Authentication.Login
{
    public class LoginService : ILoginService
    {
        private readonly GameSession _gameSession;
        private readonly ILocalStorage _localStorage;
        private readonly IAuthenticationApi _authenticationApi;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoginService));

        public LoginService(GameSession gameSession, ILocalStorage localStorage, IAuthenticationApi authenticationApi)
        {
            _gameSession = gameSession;
            _localStorage = localStorage;
            _authenticationApi = authenticationApi;
        }

        public async Task<bool> Authenticate()
        {
            // The presence of a refresh token alone decides the path; a null token skips the
            // refresh attempt entirely.
            var existingRefreshToken = _gameSession.UserSession?.RefreshToken;

            var loginResult = existingRefreshToken == null
                ? await AuthenticateInternal()
                : await RefreshAuthentication(existingRefreshToken);

            if (loginResult != null)
            {
                // The in-memory session is updated first and then persisted, so a later restore
                // reads back this same session.
                _gameSession.UpdateUserSession(loginResult);
                _localStorage.SetData(loginResult);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every exception type is caught here, so any refresh failure triggers a new registration
        /// rather than surfacing to the caller.
        /// </summary>
        private async Task<UserSession> RefreshAuthentication(string refreshToken)
        {
            try
            {
                var refreshResult = await _authenticationApi.Refresh(refreshToken);
                return new UserSession(refreshResult.sessionToken, refreshResult.refreshToken);
            }
            catch (System.Exception exception)
            {
                Log.Warn(LogGroups.Authentification, "Failed to refresh login session. Start authentication flow.", exception);
                return await AuthenticateInternal();
            }
        }

        private async Task<UserSession> AuthenticateInternal()
        {
            Log.Debug(LogGroups.Authentification, "Start authentication through registration flow.");
            var registrationResponse = await _authenticationApi.StandaloneRegister();
            // Login must follow registration because it needs the LoginToken that registration
            // returns.
            var loginResponse = await _authenticationApi.StandaloneLogin(registrationResponse.LoginToken);

            return new UserSession(loginResponse.sessionToken, loginResponse.refreshToken);
        }
    }
}
