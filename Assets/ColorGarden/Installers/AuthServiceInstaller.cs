/*
 * Registers the authentication, player-data and device-identification services with the Zenject
 * container. The session, APIs, request factory and advertising-id types are single shared
 * instances. The standalone registration API and the Android device-id and serial-number providers
 * are transient, so each injection point gets a fresh object.
 */
using ColorGarden.Api;
using ColorGarden.Authentication.Api;
using ColorGarden.Communication.Authentication.Android;
using ColorGarden.ModelConverter;
using ColorGarden.Player;
using Infra.Core;
using Zenject;

namespace ColorGarden.Installers
{
    public class AuthServiceInstaller : Installer<AuthServiceInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<GameSession>().AsSingle();
            Container.Bind<IAuthenticationApi>().To<AuthenticationApi>().AsSingle();
            Container.Bind<IPlayerDataApi>().To<PlayerDataApi>().AsSingle();
            Container.Bind<AndroidRegisterRequestFactory>().AsSingle();
            Container.Bind<Communication.Authentication.Standalone.IStandaloneRegistrationServiceApi>().To<Communication.Authentication.Android.StandaloneAndroidRegistrationServiceApi>().AsTransient();
            Container.Bind<IAndroidDeviceIdProvider>().To<AndroidDeviceIdProvider>().AsTransient();
            Container.Bind<IAndroidSerialNumberProvider>().To<AndroidSerialNumberProvider>().AsTransient();
            Container.Bind<Communication.Authentication.Standalone.IAdvertisingIdProvider>().To<Communication.Authentication.Standalone.AdvertisingIdProvider>().AsSingle();
            // One shared instance serves both contracts, so a consumer of
            // IAdvertisingIdProviderService and one resolving IService see the same object.
            Container.Bind<IService, Communication.Authentication.Standalone.IAdvertisingIdProviderService>().To<Communication.Authentication.Standalone.AdvertisingIdProviderService>().AsSingle();
            // This is a second IService binding, so both services appear when IService is resolved
            // as a collection.
            Container.Bind<IService>().To<Communication.Authentication.Login.RestoreUserSessionService>().AsSingle();
        }
    }
}
