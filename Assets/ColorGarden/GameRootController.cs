/*
 * Runs the app's top-level flow between the lobby and the tile builder. On start it shows the
 * lobby in StartApp state. A lobby result that completed while the controller is still running
 * either reopens the lobby in Reload state or opens the tile builder with the chosen coordinates
 * and energy flag. When the tile builder completes, the lobby opens again in FromTile state. Each
 * step awaits its child controller and then calls the next step, so the flow moves through nested
 * awaited calls and not through a loop.
 */
using ColorGarden.TileBuilder;
using System.Threading.Tasks;
using ColorGarden.Lobby;
using ColorGarden.Lobby.Controllers;
using ColorGarden.Lobby.Controllers.Results;
using Infra.Controllers.Core;

namespace ColorGarden
{
    public class GameRootController : ControllerBase
    {
        public GameRootController(ControllerFactory controllerFactory) : base(controllerFactory)
        {
        }

        protected override async void OnStart()
        {
            await ShowLobby(LobbyState.StartApp);
        }
        
        private async Task ShowLobby(LobbyState lobbyState)
        {
            var lobbyData = new LobbyData
            {
                LobbyState = lobbyState
            };

            OperationResult<LobbyResult> result = await this.CreateAndAddController<LobbyController, LobbyResult>(lobbyData);

            // If the lobby did not complete, or this controller is stopping, the chain ends here
            // and no further screen opens.
            if (result.IsCompleted && !StopToken.IsCancellationRequested)
            {
                if (result.Result.Reload)
                {
                    await ShowLobby(LobbyState.Reload);
                }
                else
                {
                    await ShowTileBuilder(result.Result);
                }
            }
        }
        
        private async Task ShowTileBuilder(LobbyResult lobbyResult)
        {
            var data = new TileBuilderData(lobbyResult.Coords, lobbyResult.SpendEnergy);
            OperationResult<TileBuilderResult> result = await this.CreateAndAddController<TileBuilderController, TileBuilderResult>(data);
            if (result.IsCompleted && !StopToken.IsCancellationRequested)
            {
                await ShowLobby(LobbyState.FromTile);
            }
        }
    }
}
