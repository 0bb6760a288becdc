/*
 * Registers the game scene's controllers, popup controllers and video-reward types with the scene
 * container. Nearly every binding is transient, so each resolve builds a fresh object. The audio
 * manager is the exception: it is bound as a single instance shared through two interfaces.
 */
using ColorGarden.Lobby.Controllers;
using ColorGarden.TileBuilder;
using ColorGarden.VideoReward;
using Infra.AtoB;
using Infra.AudioManager;
using Lobby.Controllers;
using Zenject;

namespace ColorGarden.Installers
{
    public class GameSceneContextInstaller : MonoInstaller<GameSceneContextInstaller>
    {
        public override void InstallBindings()
        {
            // The order of these calls does not matter, because they only register bindings and
            // the container builds objects when they are resolved.
            RegisterControllers();
            RegisterPopupControllers();
            RegisterVideoReward();
        }

        private void RegisterControllers()
        {
            // Because the binding is transient, each resolve builds a new controller, so no state
            // carries over from one instance to the next. The same holds for every controller
            // bound below except the audio manager.
            Container.Bind<LobbyController>()
                .AsTransient();

            Container.Bind<TileBuilderController>()
                .AsTransient();

            Container.Bind<TopPanelController>()
                .AsTransient();

            Container.Bind<BottomPanelController>()
                .AsTransient();

            Container.Bind<GalleryNavigatorController>()
                .AsTransient();

            Container.Bind<MapNavigatorController>()
                .AsTransient();

            Container.Bind<MapSelectorController>()
                .AsTransient();

            Container.Bind<MapTilesController>()
                .AsTransient();

            Container.Bind<GalleryMapController>()
                .AsTransient();

            Container.Bind<BlockSelectorController>()
                .AsTransient();

            Container.Bind<TileController>()
                .AsTransient();

            Container.Bind<PaymentPageController>()
                .AsTransient();

            Container.Bind<TopPanelBlockBoxController>()
                .AsTransient();

            Container.Bind<TopPanelCoinsController>()
                .AsTransient();

            Container.Bind<VipController>()
                .AsTransient();

            Container.Bind<CollectHarvestingPopupController>()
                .AsTransient();

            Container.Bind<DebugPanelController>()
                .AsTransient();
            
            Container.Bind<ShareTileController>()
                .AsTransient();

            Container.Bind<SaveDataController>()
                .AsTransient();
            
            Container.Bind<AtoBController>()
                .AsTransient();

            // A single AudioManager object backs both IAudioManager and IViewAudioManager in this
            // container. Resolving either interface returns that same instance, so state set
            // through one is seen through the other.
            Container.Bind<IAudioManager, IViewAudioManager>()
                .To<AudioManager>()
                .AsSingle();
        }

        private void RegisterPopupControllers()
        {
            // Popup controllers are transient as well, so every resolve of a popup controller
            // starts from a new instance.
            Container.Bind<SpentEnergyForColorTilePopupController>()
                .AsTransient();

            Container.Bind<OutOfEnergyPopupController>()
                .AsTransient();
            
            Container.Bind<OutOfCoinsPopupController>()
                .AsTransient();

            Container.Bind<MapUnlockPopupController>()
                .AsTransient();

            Container.Bind<MapUnlockAnimatedPopupController>()
                .AsTransient();

            Container.Bind<CheatPopupController>()
                .AsTransient();

            Container.Bind<VipPopupController>()
                .AsTransient();

            Container.Bind<CollectCoinsFromRVPopupController>()
                .AsTransient();

            Container.Bind<CollectEnergyFromRVPopupController>()
                .AsTransient();
            
            Container.Bind<VipMemberPopupController>()
                .AsTransient();
        }

        private void RegisterVideoReward()
        {
            // The reward types are bound only to their own classes. Consumers must therefore ask
            // for the concrete type rather than an interface.
            Container.Bind<InterstitialVideoReward>()
                .AsTransient();
            
            Container.Bind<EnergyVideoReward>()
                .AsTransient();
            
            Container.Bind<CoinsVideoReward>()
                .AsTransient();
            
            Container.Bind<AdRewardShowController>()
                .AsTransient();
        }
    }
}
