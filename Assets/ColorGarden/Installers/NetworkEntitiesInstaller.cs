/*
 * Registers the networking stack: request manager, conveyor steps, HTTP settings, URI resolver,
 * formatter, HTTP service, API logger, login and user-data services. Most are single instances. It
 * also provides a delegate that builds HttpClient instances routed through the current proxy
 * settings. It is a plain Installer, so it runs when another installer calls Install with its
 * container. The conveyor steps are bound to their concrete types, which lets a later installer
 * resolve one by type.
 */
using System.Net;
using System.Net.Http;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Http;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using ColorGarden.Communication;
using ColorGarden.Communication.Authentication.Login;
using ColorGarden.Communication.RequestConveyor;
using ColorGarden.Initialization.Service;
using ColorGarden.Player;
using Core.Http;
using Core.Network;
using Infra.Communication;
using Infra.Communication.Strategy;
using Infra.Core;
using Infra.Logging;
using Zenject;

namespace ColorGarden.Installers
{
    public class NetworkEntitiesInstaller : Installer<NetworkEntitiesInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<ApiRequestManager>()
                .AsSingle();

            Container.Bind<RepeatRequestConveyorStep>()
                .AsSingle();

            Container.Bind<ExpiredSessionTokenRequestConveyorStep>()
                .AsSingle();

            Container.Bind<EnableCommunicationConveyorStep>()
                .AsSingle();

            // The throttler and HTTP settings come from existing static instances rather than
            // being built by the container.
            Container.Bind<HttpThrottler>()
                .FromInstance(HttpThrottler.NullThrottler)
                .AsSingle();

            Container.Bind<IClientHttpSettings>()
                .FromInstance(ClientHttpSettings.Default)
                .AsSingle();

            Container.Bind<IHttpClientConfigurator>()
                .To<DefaultHttpClientConfigurator>()
                .AsSingle();
            
            Container.Bind<INetworkStatusMonitor>()
                .To<NetworkStatusMonitor>()
                .AsSingle();

            Container.Bind<IApiUriResolver>()
                .To<UriResolver>()
                .AsSingle();

            Container.Bind<IRequestConveyor>()
                .To<Requester>()
                .AsSingle();

            Container.Bind<IDtoFormatter>()
                .To<JsonFormatter>()
                .AsSingle();

            Container.Bind<IHttpService>()
                .To<HttpService>()
                .AsSingle();

            Container.Bind<IApiLogger>()
                .To<ApiLogger>()
                .AsSingle();

            Container.Bind<ILoginService>()
                .To<LoginService>()
                .AsSingle();

            Container.Bind<IUserDataService>()
                .To<UserDataService>()
                .AsSingle();
            
            // Transient, so each consumer gets its own strategies object.
            Container.Bind<IExecutionStrategies>()
                .To<ExecutionStrategies>()
                .AsTransient();

            // One ProxyService object is reachable both as IProxyService and as IService, so it is
            // included when a list of IService is injected.
            Container.Bind<IService, IProxyService>()
                .To<ProxyService>()
                .AsSingle();
            
            InstallHTTPPClient();
        }

        private void InstallHTTPPClient()
        {
            Container.Bind<ProxyInfoProvider>()
                .AsSingle();

            // With FromMethod and AsSingle, CreateHTTPClient runs once and the returned delegate
            // is shared. Each call of that delegate creates a new HttpClient.
            Container.Bind<System.Func<HttpClient>>().FromMethod(CreateHTTPClient).AsSingle();
        }

        private System.Func<HttpClient> CreateHTTPClient(InjectContext arg)
        {
            // The provider is resolved once, but the lambda reads ProxyUri and IsProxyActive on
            // every call. Clients created later therefore follow the proxy state at the moment
            // they are created.
            var proxyProvider = arg.Container.Resolve<ProxyInfoProvider>();

            return () =>
            {
                // The false argument means local addresses are not exempted from the proxy. When
                // UseProxy is false, the handler ignores the proxy entirely.
                return new HttpClient(
                    new HttpClientHandler()
                    {
                        Proxy = new WebProxy(proxyProvider.ProxyUri, false),
                        UseProxy = proxyProvider.IsProxyActive
                    });
            };
        }
    }
}
