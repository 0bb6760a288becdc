/*
 * Builds the project-wide container. It binds core application objects, models, the game
 * initializer and services exposed both as IService and as their own interface. It then adds
 * network and auth bindings from sub-installers, controllers and notifications. Last, it wires the
 * expired-session conveyor step to the login service. ConfigureConveyorSteps resolves objects
 * during installation, so it must run after NetworkEntitiesInstaller has bound that step and
 * ILoginService.
 */
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Http;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using ColorGarden.Communication;
using ColorGarden.Communication.Authentication.Login;
using ColorGarden.Communication.RequestConveyor;
using ColorGarden.Initialization;
using ColorGarden.Initialization.Service;
using ColorGarden.Initialization.Service.LaunchDate;
using ColorGarden.Load;
using ColorGarden.Notification.Local;
using ColorGarden.Player;
using Core.Http;
using Core.Network;
using Game.Scripts.Game;
using Game.Scripts.Model;
using Infra.AdVideoReward;
using Infra.AudioManager;
using Infra.Communication;
using Infra.Communication.Strategy;
using Infra.Controllers.Core;
using Infra.Core;
using Infra.Logging;
using Infra.Notification;
using Infra.Notification.Android;
using Infra.Observers;
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    public class ProjectContextInstaller : MonoInstaller<ProjectContextInstaller>
    {
        public override void InstallBindings()
        {
            Container
                .Bind<ApplicationEvents>()
                .ToSelf()
                .AsSingle();
            
            Container
                .Bind<IGameInitializer>()
                .To<GameInitializer>()
                .AsSingle();

            Container
                .Bind<ILocalStorage>()
                .To<PlayerPrefsLocalStorage>()
                .AsSingle();

            Container
                .Bind<LogGroups>()
                .AsSingle();

            Container
                .Bind<IGameModel>()
                .To<GameModel>()
                .AsSingle();

            Container
                .Bind<IUserModel>()
                .To<UserModel>()
                .AsSingle();
            
            // The extra IService binding puts this same instance into injected IService lists,
            // such as the one InitializeController works through. The same applies to the other
            // services bound to IService below.
            Container.Bind<IService, IVideoRewardService>()
                .To<IronSourceService>()
                .AsSingle();

            Container.Bind<IService, ILaunchDateService>()
                .To<LaunchDateService>()
                .AsSingle();

            Container.Bind<INotificationSettingsHandler>()
                .To<GameSettings.GameSettingsHandler>()
                .AsSingle();
            
            // These sub-installers add their bindings to this same container.
            NetworkEntitiesInstaller.Install(Container);
            AuthServiceInstaller.Install(Container);
            RegisterControllers();
            RegisterNotifications();
            ConfigureConveyorSteps();
            
            // Bound only as IService, so this service is reached through the service list and
            // cannot be injected by its own type.
            Container.Bind<IService>()
                .To<AnalyticsInitializeService>()
                .AsSingle();

            Container.Bind<IService, IAppsFlyerService>()
                .To<AppsFlyerService>()
                .AsSingle();
        }

        private void RegisterControllers()
        {
            Container.Bind<ControllerFactory>()
                .AsSingle();
            
            Container.Bind<RootController>()
                .AsTransient();

            Container.Bind<InitializeController>()
                .AsTransient();

            Container.Bind<AuthController>()
                .AsTransient();
            
            Container.Bind<LoadSceneController>()
                .AsTransient();

            Container.Bind<LoadController>()
                .AsTransient();

            Container.Bind<LoadUserDataController>()
                .AsTransient();

            Container.Bind<GameRootController>()
                .AsTransient();
            
            // Unlike the other controllers, these two are single, so every consumer shares one
            // instance and its state.
            Container.Bind<EconomyController>()
                .AsSingle();
            
            Container.Bind<OfflineGameWealthEconomyController>()
                .AsSingle();
        }

        private void RegisterNotifications()
        {
            Container.Bind<IService, ILocalNotificationsService>()
                .To<LocalNotificationsService>()
                .AsSingle();

            // Three schedulers are bound to the same interface. Injecting a collection of
            // ILocalNotificationScheduler yields all of them.
            Container.Bind<ILocalNotificationScheduler>()
                .To<RetentionLocalNotificationScheduler>()
                .AsTransient();

            Container.Bind<ILocalNotificationScheduler>()
                .To<PacksLocalNotificationScheduler>()
                .AsTransient();

            Container.Bind<ILocalNotificationScheduler>()
                .To<CoinsHarvestLocalNotificationScheduler>()
                .AsTransient();

            Container.Bind<INotificationProcessor>()
                .To<NotificationProcessorStub>()
                .AsSingle();

            // Removes the stub binding made just above, which leaves AndroidNotificationProcessor
            // as the only INotificationProcessor.
            Container
                .Unbind<INotificationProcessor>();

            Container.Bind<INotificationProcessor>()
                .To<AndroidNotificationProcessor>()
                .AsSingle();
        }

        private void ConfigureConveyorSteps()
        {
            // Resolving here builds the single step instance during installation. Every later
            // consumer then receives an object that already holds the ILoginService instance.
            var step = Container.Resolve<ExpiredSessionTokenRequestConveyorStep>();
            
            step.SetLoginExecutor(Container.Resolve<ILoginService>());
        }
    }
}
