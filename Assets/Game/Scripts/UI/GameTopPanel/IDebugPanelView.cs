/*
 * Debug panel view contract with parameterless button-click events and a proxy toggle event
 * carrying an on/off flag and an IPAddress. It also has setters for the ads button label, panel
 * visibility and the displayed proxy IP.
 */
using System;
using System.Net;
using Game.BELBEREL_Engine.Scripts.Common;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface IDebugPanelView : IView
    {
        event Action OnDebugButtonClicked;

        event Action OnAdsButtonClicked;

        event Action OnResetButtonClicked;

        event Action OnCoinsButtonClicked;

        event Action OnEnergyButtonClicked;

        event Action OnVipButtonClicked;

        event Action OnExpButtonClicked;

        event Action OnCheatButtonClicked;

        event Action<bool, IPAddress> OnProxyStateChanged;

        string AdsButtonText { set; }

        void SetPanelActive(bool isActive);

        void SetProxyIp(string ip);
    }
}
