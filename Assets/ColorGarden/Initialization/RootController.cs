/*
 * Drives the startup sequence. It shows the loading screen, then runs child controllers one after
 * another: service initialization, authentication, the terms popup and loading. It finally starts
 * GameRootController with the load result. The chain ends early when the stop token is cancelled,
 * when the terms popup is cancelled or returns false, or when loading does not complete. A failed
 * login does not stop the flow; it is only logged.
 */
using System.Threading.Tasks;
using ColorGarden.Load;
using Game.Scripts;
using Infra.Controllers.Core;

namespace ColorGarden.Initialization
{
    public class RootController : ControllerBase
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(RootController));

        private readonly ILoadingScreenView _loadingScreenView;

        public RootController(ILoadingScreenView loadingScreenView, ControllerFactory controllerFactory) :
            base(controllerFactory)
        {
            _loadingScreenView = loadingScreenView;
        }

        protected override void OnStart()
        {
            _loadingScreenView.SetActive(true);
            
            Initialize();
        }

        private async void Initialize()
        {
            await this.CreateAndAddController<InitializeController, ControllerResultBase>();
            if (StopToken.IsCancellationRequested)
                return;

            var authResult = await this.CreateAndAddController<AuthController, AuthResult>();
            // Result.Success is read only when the auth controller completed, because a stopped
            // controller has no result.
            Log.Info($"auth result: completed {authResult.IsCompleted}, success {authResult.IsCompleted && authResult.Result.Success}");
            
            if (StopToken.IsCancellationRequested)
                return;
            
            // The loading screen is hidden while the terms popup is up and shown again right
            // after, before its answer is checked.
            _loadingScreenView.SetActive(false);
            var userPrivacyPopupResult = await this.CreateAndAddController<TermsPopupController, bool>();
            _loadingScreenView.SetActive(true);
            if (userPrivacyPopupResult.IsCancelled || !userPrivacyPopupResult.Result)
                return;

            if (StopToken.IsCancellationRequested)
                return;

            var loadResult = await this.CreateAndAddController<LoadController, LoadResult>();
            if (loadResult.IsCompleted && !StopToken.IsCancellationRequested)
                ProcessLoadResult(loadResult.Result);
        }

        private void ProcessLoadResult(LoadResult loadResult)
        {
            CreateAndStart<GameRootController>(loadResult);
        }

        protected override void OnStop()
        {
        }
    }
}
