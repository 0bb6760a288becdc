/*
 * Contract for the top HUD panel, covering tile-access events, the energy cap, animation anchors,
 * the next unlocked world, and coin, energy and star display.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Data;
using Infra.AtoB;
using Infra.AudioManager;
using UnityEngine;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface ITopPanelView : IView, IViewAudioRequester
    {
        event Action<Vector2Int, bool> AttemptTileAccess;

        event Action<Vector2Int> OpenTilePopup;

        event Action<string> OpenMapUnlockAnimationPopup;

        int MaxEnergyAmount { get; }

        GameResourcesConfig GameResourcesConfig { get; }

        BesierPointInput CoinsBesierPoint { get; }

        BesierPointInput BlockBoxBesierPoint { get; }

        UnlockWorldInfo NextUnlockWorld { get; }

        void SetStars(int stars);

        void ShowCurrencyBar(bool isShown);

        void HandleLockedMap();

        /// <summary>
        /// In TopPanelView this variant also stores the amount through GameManager; the View
        /// variant below only redraws.
        /// </summary>
        void UpdateCoinsAmount(double amount);

        void UpdateCoinsAmountView(double amount);

        /// <summary>
        /// In TopPanelView this forwards type and triggeredBy to GameManager to store the amount,
        /// then redraws; UpdateEnergyAmountView only redraws.
        /// </summary>
        void UpdateEnergyAmount(int amount, BlockEnergyType type, string triggeredBy);

        void UpdateEnergyAmountView(int amount);

        AtoBDataBase PrepareDataToAnimate(GameObject movingPrefab, int count, RewardType type);
    }
}
