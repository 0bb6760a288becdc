/*
 * Service initializer that copies a user session saved in local storage into the game session,
 * completing synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using ColorGarden.Player;
using Infra.Core;

namespace ColorGarden.Communication.Authentication.Login
{
    public class RestoreUserSessionService : IService
    {
        private readonly ILocalStorage _localStorage;
        private readonly GameSession _gameSession;

        public RestoreUserSessionService(ILocalStorage localStorage, GameSession gameSession)
        {
            _localStorage = localStorage;
            _gameSession = gameSession;
        }

        public Task Initialize(CancellationToken stopToken)
        {
            var storedUserSession = _localStorage.GetData<UserSession>();

            // When nothing is stored, the game session is left unchanged.
            if (storedUserSession != null)
            {
                _gameSession.UpdateUserSession(storedUserSession);
            }

            return Task.FromResult(true);
        }
    }
}
