/*
 * Sends authentication requests. Registration is delegated to the standalone registration service.
 * Login and refresh use static RpcAddresses on the login communicator. Each body carries the
 * token, a fixed client type, the application version and the local time zone, serialized to JSON
 * by the conveyor.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using ColorGarden.Communication.Authentication.Standalone;
using ColorGarden.Communication.Communicators;
using Core.Http;
using Infra.Communication;
using Newtonsoft.Json;
using UnityEngine;

namespace ColorGarden.Authentication.Api
{
    public class AuthenticationApi : IAuthenticationApi
    {
        private readonly IStandaloneRegistrationServiceApi _registrationServiceApi;
        private readonly IRequestConveyor _conveyor;

        /// <summary>
        /// Static addresses are built once per type; the const method names they use are
        /// compile-time constants, so they are available despite being declared below.
        /// </summary>
        private static readonly RpcAddress LoginRpc =
            new RpcAddress(ServerCommunicator.Login, LoginMethod)
                .WithExpectNonSuccessStatusCode();

        private static readonly RpcAddress RefreshRpc =
            new RpcAddress(ServerCommunicator.Login, RefreshMethod)
                .WithExpectNonSuccessStatusCode();

        private const string LoginMethod = "login";
        private const string RefreshMethod = "refresh";
        private const string ClientType = "android-google";

        public AuthenticationApi(IStandaloneRegistrationServiceApi registrationServiceApi, IRequestConveyor conveyor)
        {
            _registrationServiceApi = registrationServiceApi;
            _conveyor = conveyor;
        }

        public Task<Dto.Authentication.RegistrationResponse> StandaloneRegister()
        {
            return _registrationServiceApi.Register();
        }

        public Task<Dto.Authentication.LoginResponse> StandaloneLogin(string loginToken)
        {
            // The version is read when the method is called and captured by the body delegate.
            var appVersion = Application.version;
            object BodyProvider() => new UniformRequest()
                .WithField("loginToken", loginToken)
                .WithField("clientType", ClientType)
                .WithField("clientVersion", appVersion)
                .WithField("timeZone", FormatTimeZone(TimeZoneInfo.Local))
                .Fields;

            // The execution parameters here pass a second true flag, unlike the player-data calls,
            // which pass only false.
            return _conveyor
                .MakeRequest<Dto.Authentication.LoginResponse>(
                    LoginRpc,
                    BodyProvider,
                    new RequestExecutionParams(false, true),
                    JsonConvert.SerializeObject, "application/json");
        }

        public Task<Dto.Authentication.RefreshResponse> Refresh(string refreshToken)
        {
            var appVersion = Application.version;
            object BodyProvider() => new UniformRequest()
                .WithField("refreshToken", refreshToken)
                .WithField("clientType", ClientType)
                .WithField("clientVersion", appVersion)
                .WithField("timeZone", FormatTimeZone(TimeZoneInfo.Local))
                .Fields;

            return _conveyor
                .MakeRequest<Dto.Authentication.RefreshResponse>(
                    RefreshRpc,
                    BodyProvider,
                    new RequestExecutionParams(false, true),
                    JsonConvert.SerializeObject, "application/json");
        }

        /// <summary>
        /// Uses the base offset, so daylight saving is ignored. The custom TimeSpan format prints
        /// no sign, so the prefix supplies it. For example, +05:30 gives "UTC+05:30" and -03:00 has
        /// Hours -3, giving "UTC-03:00".
        /// </summary>
        private string FormatTimeZone(TimeZoneInfo timeZone)
        {
            var offset = timeZone.BaseUtcOffset;
            return (offset.Hours < 0 ? "UTC-" : "UTC+") + offset.ToString("hh\\:mm");
        }
    }
}
