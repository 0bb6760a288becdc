/*
 * Runs the login step of startup. It awaits the login service's Authenticate through an execution
 * strategy that turns an AppException into a false result, then completes with an AuthResult
 * holding the outcome. If the controller's stop token was cancelled during the await, it completes
 * with no result.
 */
using Core;
using Core.Utils;
using Infra.Communication;
using Infra.Communication.Strategy;
using Infra.Controllers.Core;

namespace ColorGarden.Initialization
{
    public class AuthController : ControllerWithResultBase<AuthResult>
    {
        private readonly ILoginService _loginService;
        private readonly IExecutionStrategies _executionStrategies;

        public AuthController(ILoginService loginService, IExecutionStrategies executionStrategies,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _loginService = loginService;
            _executionStrategies = executionStrategies;
        }

        protected override async void OnStart()
        {
            var success = await Exec
                .AsyncBlock(() => _loginService.Authenticate())
                .With(func => _executionStrategies.IgnoreException<AppException, bool>(func, false))
                .Build();

            // Skips Complete when the controller was stopped while authentication ran, so a
            // stopped controller never reports a result.
            if (StopToken.IsCancellationRequested)
                return;

            Complete(new AuthResult(success));
        }
    }

    public class AuthResult
    {
        public bool Success { get; }

        public AuthResult(bool success)
        {
            Success = success;
        }
    }
}
