/*
 * Saves and loads player progress through the player data API, wrapping each call in the same two
 * execution strategies. RetryOnAuthException for ApiResponseException is applied first, then
 * IgnoreException for AppException. Build then produces the task that each method awaits and
 * returns.
 */
using ApiCommunication.Exceptions;

using Assets.Core.HyperEngine.Scripts.Meta;

using ColorGarden.Api;
using ColorGarden.Dto.PlayerData;

using Core;
using Core.Utils;

using Infra.Communication;
using Infra.Communication.Strategy;

using System.Threading;
using System.Threading.Tasks;

namespace ColorGarden.Player
{
    public class UserDataService : IUserDataService
    {
		private readonly ILoginService _loginService;
		private readonly IExecutionStrategies _executionStrategies;
		private readonly IPlayerDataApi _api;

		public UserDataService(ILoginService loginService, IExecutionStrategies executionStrategies, IPlayerDataApi api)
		{
			_loginService = loginService;
			_executionStrategies = executionStrategies;
			_api = api;
		}

		public async Task<SetPlayerDataResponse> SaveUserData(PlayerProgressData data, CancellationToken stopToken)
		{
			return await Exec.AsyncBlock(() => _api.SetData(data))
				.With(f => _executionStrategies.RetryOnAuthException<SetPlayerDataResponse, ApiResponseException>(f))
				.With(f => _executionStrategies.IgnoreException<AppException, SetPlayerDataResponse>(f))
				.Build();
		}

		/// <summary>
		/// Same chain as SaveUserData, with GetData, so a failed load goes through the same retry
		/// and ignore strategies as a failed save.
		/// </summary>
		public async Task<PlayerDataResponse> GetUserData(CancellationToken stopToken)
		{
			return await Exec.AsyncBlock(() => _api.GetData())
				.With(f => _executionStrategies.RetryOnAuthException<PlayerDataResponse, ApiResponseException>(f))
				.With(f => _executionStrategies.IgnoreException<AppException, PlayerDataResponse>(f))
				.Build();
		}
	}
}
