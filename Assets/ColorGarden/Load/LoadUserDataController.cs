/*
 * Chooses which player progress to use at startup, either the locally stored progress or the copy
 * fetched from the user-data service, then hands it to the game model and completes.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Dto.PlayerData;
using ColorGarden.Player;
using Game.Scripts.Model;
using Infra.Controllers.Core;

namespace ColorGarden.Load
{
    public class LoadUserDataController : ControllerWithResultBase<ControllerResultBase>
    {
        private readonly IUserDataService _userDataService;
        private readonly IGameModel _gameModel;

        public LoadUserDataController(IUserDataService userDataService, ControllerFactory controllerFactory, IGameModel gameModel) : base(controllerFactory)
        {
            _userDataService = userDataService;
            _gameModel = gameModel;
        }

        protected override async void OnStart()
        {
            var localData = PlayerProgression.GetPlayerProgress();
            var playerDataResponse = await _userDataService.GetUserData(StopToken);

            PlayerProgressData userData = null;

            // Server data wins only when it is present and its CachedId is strictly greater. For
            // example, local 5 and server 5 keeps local, while server 6 takes server.
            if (playerDataResponse?.userData == null || playerDataResponse.userData.CachedId <= localData.CachedId)
            {
                userData = localData;
            }
            else
            {
                userData = playerDataResponse.userData; 
                // Adopting server progress clears the first-launch flag.
                PlayerProgression.FirstLaunch = false;
            }

            _gameModel.SetUserData(userData);
            Complete(new ControllerResultBase(this));
        }
    }
}
