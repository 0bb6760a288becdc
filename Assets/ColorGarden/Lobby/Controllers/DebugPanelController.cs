/*
 * Drives a developer panel view by routing each button or toggle event from the view to a handler
 * that changes game state directly. The handlers add energy, coins or stars, flip ad delivery,
 * grant a subscription, wipe saved prefs, open a cheat popup or switch a proxy. Starting the
 * controller fills in the proxy address and shows the panel, and stopping hides it. Every event
 * attached in AddEventHandlers is detached in RemoveEventHandlers, in matching pairs.
 */
using System.Net;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Initialization.Service;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.Communication;
using Infra.Controllers.Core;
using Infra.Core;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers
{
    public class DebugPanelController : ControllerWithResultBase<ControllerWithResultBase>
    {
        /// <summary>
        /// Debug increments per click: 1000 paid coins, 10 energy (capped at the top panel maximum)
        /// and 10 stars.
        /// </summary>
        private const double CoinsDebugAmount = 1000;
        private const int EnergyDebugAmount = 10;
        private const int ExpDebugAmount = 10;

        private readonly IProxyService _proxyService;
        private readonly IDebugPanelView _debugPanel;
        private readonly IGameManager _gameManger;

        private readonly ITopPanelView _topPanel;
        private readonly ILocalStorage _localStorage;
        private readonly ProxyInfoProvider _proxyInfoProvider;
        private readonly IUserModel _userModel;

        /// <summary>
        /// Tracks whether the expandable part of the panel is open; it starts false, so the first
        /// debug-button click opens it.
        /// </summary>
        private bool _isPanelOpen;

        public DebugPanelController(IProxyService proxyService,
            IDebugPanelView debugPanel,
            IGameManager gameManger,
            ITopPanelView topPanel,
            ILocalStorage localStorage,
            IUserModel userModel,
            ProxyInfoProvider proxyInfoProvider,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _proxyService = proxyService;
            _debugPanel = debugPanel;
            _gameManger = gameManger;
            _topPanel = topPanel;
            _localStorage = localStorage;
            _proxyInfoProvider = proxyInfoProvider;
            _userModel = userModel;
        }

        protected override void OnStart()
        {
            // The proxy field is filled before the panel becomes visible, so it already holds the
            // current address when the panel appears.
            InitProxy();
            _debugPanel.SetActive(true);
        }

        protected override void OnStop()
        {
            _debugPanel.SetActive(false);
        }

        protected override void AddEventHandlers()
        {
            _debugPanel.OnDebugButtonClicked += DebugPanelOnDebugButtonClicked;
            _debugPanel.OnAdsButtonClicked += DebugPanelOnAdsButtonClicked;
            _debugPanel.OnResetButtonClicked += DebugPanelOnResetButtonClicked;
            _debugPanel.OnCoinsButtonClicked += DebugPanelOnCoinsButtonClicked;
            _debugPanel.OnEnergyButtonClicked += DebugPanelOnEnergyButtonClicked;
            _debugPanel.OnVipButtonClicked += DebugPanelOnVipButtonClicked;
            _debugPanel.OnExpButtonClicked += DebugPanelOnExpButtonClicked;
            _debugPanel.OnCheatButtonClicked += DebugPanelOnCheatButtonClicked;
            _debugPanel.OnProxyStateChanged += DebugPanelOnProxyStateChanged;
        }

        protected override void RemoveEventHandlers()
        {
            _debugPanel.OnDebugButtonClicked -= DebugPanelOnDebugButtonClicked;
            _debugPanel.OnAdsButtonClicked -= DebugPanelOnAdsButtonClicked;
            _debugPanel.OnResetButtonClicked -= DebugPanelOnResetButtonClicked;
            _debugPanel.OnCoinsButtonClicked -= DebugPanelOnCoinsButtonClicked;
            _debugPanel.OnEnergyButtonClicked -= DebugPanelOnEnergyButtonClicked;
            _debugPanel.OnVipButtonClicked -= DebugPanelOnVipButtonClicked;
            _debugPanel.OnExpButtonClicked -= DebugPanelOnExpButtonClicked;
            _debugPanel.OnCheatButtonClicked -= DebugPanelOnCheatButtonClicked;
            _debugPanel.OnProxyStateChanged -= DebugPanelOnProxyStateChanged;
        }

        private void InitProxy()
        {
            // An empty string stands for a disabled proxy; the stored IP is shown only while the
            // service reports the proxy enabled.
            _debugPanel.SetProxyIp(_proxyService.Enabled ? _proxyService.Ip: string.Empty );
        }

        private void DebugPanelOnProxyStateChanged(bool enabled, IPAddress ipAddress)
        {
            // The view hands over a parsed IPAddress, which is turned back into text for the
            // service; the address must not be null, even when disabling.
            _proxyService.EnableProxy(enabled, ipAddress.ToString());
        }

        private void DebugPanelOnDebugButtonClicked()
        {
            _isPanelOpen = !_isPanelOpen;
            _debugPanel.SetPanelActive(_isPanelOpen);
        }

        private void DebugPanelOnEnergyButtonClicked()
        {
            // Adds 10 to the current energy and clamps the sum to 0..MaxEnergyAmount, so 95 + 10
            // with a max of 100 gives 100. The new amount goes to the top panel, not back to the
            // game manager.
            var updatedEnergy = Mathf.Clamp(_gameManger.GetBlockEnergy().Amount + EnergyDebugAmount, 0,
                _topPanel.MaxEnergyAmount);
            _topPanel.UpdateEnergyAmount(updatedEnergy, BlockEnergyType.Normal, "Debug test energy");
        }

        private void DebugPanelOnAdsButtonClicked()
        {
            // Flips ad delivery on the IronSourceManager singleton, then relabels the button with
            // the new state.
            var value = !IronSourceManager.instance.Deliver;
            IronSourceManager.instance.Deliver = value;
            _debugPanel.AdsButtonText = value ? "Ads On" : "Ads Off";
        }

        private void DebugPanelOnCoinsButtonClicked()
        {
            // Raises the amount on the object returned by GetPaidCoins, then pushes that amount to
            // the top panel display.
            var paidCoins = _gameManger.GetPaidCoins();
            paidCoins.Amount += CoinsDebugAmount;
            _topPanel.UpdateCoinsAmount(paidCoins.Amount);
        }

        private void DebugPanelOnVipButtonClicked()
        {
            // This only grants the subscription; no debug path here turns it off.
            _gameManger.SetSubscription(true);
        }

        private void DebugPanelOnResetButtonClicked()
        {
            // Clears every PlayerPrefs key first and then saves player progress, so the progress
            // write lands after the wipe instead of being erased by it.
            PlayerPrefs.DeleteAll();
            PlayerProgression.SavePlayerProgress();
        }

        private void DebugPanelOnExpButtonClicked()
        {
            // ExpDebugAmount is applied as stars on the user model.
            _userModel.AddStars(ExpDebugAmount);
        }

        private void DebugPanelOnCheatButtonClicked()
        {
            // The cheat popup receives the top panel's resource config, and its result is not
            // awaited.
            this.CreateAndAddController<CheatPopupController, Results.PopupControllerResult>(_topPanel.GameResourcesConfig);
        }
    }
}
