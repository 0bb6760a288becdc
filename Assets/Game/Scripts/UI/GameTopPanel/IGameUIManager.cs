/*
 * Game UI manager contract that raises StarArrived with an int. It exits the game, toggles the
 * decoration hint, sets the top-panel star count and gradient colour, and runs a level-complete
 * animation that takes a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface IGameUIManager
    {
        event Action<int> StarArrived;

        void ExitGame();

        void ShowDecorationHint(bool isShow);

        Task ShowLevelCompleteAnimation(CancellationToken stopToken);

        void UpdateTopPanelStars(int count);

        void SetGradientBottomColor(Color color);
    }
}
