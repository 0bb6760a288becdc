/*
 * Checks views and services away from the main flow: the VIP subscription through the static
 * Billing.Pays switch, the settings popup, debug panel cheats and the proxy switch, the cheat
 * popup's config mapping, ProxyService persistence, the gallery and button sound, and standalone
 * components. Make builds a component with its private fields set by reflection before it wakes,
 * so each component starts with the given settings. Most tests run inside a lobby Session; the
 * proxy test builds its services directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Game.Scripts.UI;
using Assets.Scripts.UI;
using ColorGarden.Initialization.Service;
using ColorGarden.Player;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.EtoE2Migration;
using Game.Scripts.Data;
using Game.Scripts.Game.CustomViews;
using Game.Scripts.UI.GameTopPanel;
using Infra.Communication;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace ColorGarden.Tests
{
    public class ViewsTests
    {
        private const string Vip = "Game/Popups/Vip/";
        private const string Debug = "Game/UI/DebugPanel/";
        private const string Cheat = "Game/Popups/Cheat/";
        private const string Packs = "Game/UI/TopPanel/BlockBox/packsText";

        [Fact]
        public void VipTileOpensThePerksAndAPaidSubscriptionReloadsTheLobbyAsVip()
        {
            using var session = new Session().ToLobby();
            // A non-development session has no debug button.
            Assert.False(session.Shows(Debug + "debugButton"));
            session.Click("Game/TileManager/tilesContainer/Tile_1_1");
            Assert.Equal("10 packs instantly", session.Text(Vip + "packsInstantlyLabel"));
            Assert.Equal("50% More packs per day", session.Text(Vip + "packsPerDayLabel"));
            session.Click(Vip + "subscribeButton");
            // Without payment the subscription fails and the VIP popup stays open.
            Assert.True(session.Shows(Vip + "subscribeButton"));
            // Billing.Pays is static, so it is reset in finally to keep other tests from paying.
            Billing.Pays = true;
            try
            {
                session.Click(Vip + "subscribeButton");
            }
            finally
            {
                Billing.Pays = false;
            }
            Assert.False(session.Shows(Vip + "subscribeButton"));
            session.Click("Game/Popups/VipMember/letsColorButton");
            session.WaitFor("Game/TileManager/tilesContainer/Tile_1_1");
            Assert.False(session.Shows("Game/TileManager/tilesContainer/Tile_1_1/vipLock"));
            // After the reload the VIP lock is gone and the packs read 15, which fits the 10
            // instant packs on top of the 5 before.
            Assert.Equal("15", session.Text(Packs));
        }

        [Fact]
        public void SettingsButtonTogglesThePopupAndLeavingATileShowsItsRateUs()
        {
            using var session = new Session().ToLobby();
            session.Click("Game/UI/BottomPanel/buttons/settingsButton");
            // Opened from its button, the settings popup shows no rate-us panel, and a second
            // click closes it.
            Assert.False(session.Shows("Game/UI/SettingsPopup/rateUsPanel"));
            session.Click("Game/UI/BottomPanel/buttons/settingsButton");
            Assert.False(session.Shows("Game/UI/SettingsPopup"));

            session.OpenTile("Tile_0_0");
            session.Click("Game/UI/TileBuilder/BackButton/backButton");
            session.Click("Game/UI/SettingsPopup/rateUsPanel/laterButton");
            Assert.False(session.Shows("Game/UI/SettingsPopup"));
        }

        [Fact]
        public void DebugPanelCheatsGoThroughAndTheProxyCarriesTheBackendCalls()
        {
            // Not declared with using, because the session is disposed by hand below and its
            // folder is then reused.
            var session = new Session(development: true).ToLobby();
            session.Click(Debug + "debugButton");
            session.Click(Debug + "panel/coinsButton");
            session.Click(Debug + "panel/energyButton");
            session.Click(Debug + "panel/expButton");
            session.Click(Debug + "panel/adsButton");
            // The coins, energy, stars and ads cheats give 1,500 coins, 12 packs and 10 stars, and
            // turn ads off.
            Assert.Equal(("1,500", "12", "10"), (session.Text("Game/UI/TopPanel/Coins/coinsText"), session.Text(Packs), session.Text("Game/UI/TopPanel/starsText")));
            Assert.Equal("Ads Off", session.Text(Debug + "panel/adsButton/adsButtonText"));

            // type fills the input field; a value that is not an address leaves the proxy off.
            session.Do("type " + Debug + "panel/proxyIpInput not-an-ip");
            session.Click(Debug + "panel/proxyButton");
            Assert.Equal("Proxy Off", session.Text(Debug + "panel/proxyButton/proxyButtonText"));
            session.Do("type " + Debug + "panel/proxyIpInput 127.0.0.1");
            session.Click(Debug + "panel/proxyButton");
            Assert.Equal("Proxy On", session.Text(Debug + "panel/proxyButton/proxyButtonText"));

            session.Click(Debug + "panel/vipButton");
            session.Click("Game/Popups/VipMember/letsColorButton");
            session.WaitFor(Packs);
            // The VIP cheat reloads the lobby with 22 packs, sends no save to the backend and
            // leaves the panel closed.
            Assert.Equal("22", session.Text(Packs));
            Assert.DoesNotContain(session.Game.Backend.Log, line => line.Contains("set-user-data"));
            Assert.False(session.Shows(Debug + "panel"));
            session.Click(Debug + "debugButton");
            session.Click(Debug + "panel/energyButton");
            Assert.Equal("24", session.Text(Packs));

            session.Click(Debug + "panel/resetButton");
            session.Click(Debug + "debugButton");
            Assert.False(session.Shows(Debug + "panel"));
            session.Dispose();
            // After the reset, a new session on the same folder starts again with 500 coins.
            using var next = new Session(true, session.DataFolder).ToLobby();
            Assert.Equal("500", next.Text("Game/UI/TopPanel/Coins/coinsText"));
        }

        [Fact]
        public void CheatPopupSubmitMapsItsFieldsIntoTheResourcesConfigAndCloseKeepsThem()
        {
            using var session = new Session(development: true).ToLobby();
            var config = TopPanelView.instance.GameResourcesConfig;
            session.Click(Debug + "debugButton");
            session.Click(Debug + "panel/cheatButton");
            session.Click(Cheat + "closeButton");
            Assert.False(session.Shows(Cheat + "submitButton"));

            session.Click(Debug + "panel/cheatButton");
            // Submitting empty fields prints a FormatException and leaves the popup open.
            Assert.Contains("FormatException", Session.Output(() => session.Click(Cheat + "submitButton")));
            Assert.True(session.Shows(Cheat + "submitButton"));
            foreach (var input in new[] { "respawnTI 30", "energyRewardTI 2", "energyCapTI 40", "initHarvestingPerMinTI 5", "harvestingPerStarTI 1",
                         "harvestingOfflineRateTi 0.5", "harvestingUpdateUITI 3", "harvestingPerDayPeriod 24", "startNewUserCoinsTI 900" })
                session.Do("type " + Cheat + input);
            session.Click(Cheat + "submitButton");
            Assert.False(session.Shows(Cheat + "submitButton"));
            // respawnTI 30 becomes an EnergyTimerPeriod of 0.5, a division by 60, while the other
            // fields carry over as typed: energyRewardTI 2, energyCapTI 40, harvestingPerDayPeriod
            // 24, harvestingUpdateUITI 3, harvestingOfflineRateTi 0.5, startNewUserCoinsTI 900 and
            // initHarvestingPerMinTI 5.
            Assert.Equal((0.5f, 2, 40, 24f, 3f, 0.5f, 900, 5),
                (config.EnergyTimerPeriod, config.EnergyRewardPerDuration, config.MaxEnergyAmount, config.HarvestingCoinsPeriod,
                    config.HarvestingCoinsUpdateUIPeriod, config.OfflinePaidCoinsMultiplier, config.StartCoinsForNewUsers, config.StartCoinsPerPeriod));
            session.Click(Debug + "panel/energyButton");
            Assert.Equal("15", session.Text(Packs));
        }

        [Fact]
        public void ProxyStateIsKeptAndAppliedOnlyWithAnAddress()
        {
            // The session sets up the game environment; the proxy services below are built
            // directly on the PlayerPrefs storage.
            using var session = new Session();
            var info = new ProxyInfoProvider();
            var proxy = new ProxyService(new PlayerPrefsLocalStorage(), info);
            proxy.EnableProxy(true, "127.0.0.2");
            // An enabled address becomes an http URI on port 8888.
            Assert.Equal((true, "http://127.0.0.2:8888/"), (info.IsProxyActive, info.ProxyUri.ToString()));

            var restored = new ProxyInfoProvider();
            // A new provider initialised from the stored state ends up with the same URI.
            new ProxyService(new PlayerPrefsLocalStorage(), restored).Initialize(default);
            Assert.Equal(info.ProxyUri, restored.ProxyUri);

            proxy.EnableProxy(false, "127.0.0.2");
            // Disabling clears the URI but keeps the address.
            Assert.Equal((false, null, "127.0.0.2"), (info.IsProxyActive, info.ProxyUri, proxy.Ip));
            // An empty address cannot enable the proxy.
            proxy.EnableProxy(true, "");
            Assert.False(proxy.Enabled || info.IsProxyActive);
            proxy.EnableProxy(true, "::1");
            new ProxyService(new PlayerPrefsLocalStorage(), restored).Initialize(default);
            // An IPv6 address is written in brackets in the URI.
            Assert.Equal("http://[::1]:8888/", restored.ProxyUri.ToString());
        }

        [Fact]
        public void SceneComponentsWorkInTheLobbyScene()
        {
            using var session = new Session().ToLobby();
            session.Click("Game/UI/BottomPanel/buttons/galleryButton");
            session.WaitFor("Game/UI/Gallery/panel/gridContainer/levelButtonPrefab(Clone)[3]");
            // The fourth gallery button shows its price "x3", and pressing it opens the VIP popup,
            // which is closed again.
            Assert.Equal("x3", session.Text("Game/UI/Gallery/panel/gridContainer/levelButtonPrefab(Clone)[3]/priceLabel"));
            session.Click("Game/UI/Gallery/panel/gridContainer/levelButtonPrefab(Clone)[3]/button");
            session.Click(Vip + "closeButton");
            session.Click("Game/UI/Gallery/panel/closeButton");
            session.Click("Game/UI/WorldNavigationBar/rightNavButton");
            session.WaitFor("Game/UI/TopPanel/lockMapView");
            // Moving to the next world shows its lock view asking for 4 stars.
            Assert.Equal("4", session.Text("Game/UI/TopPanel/lockMapView/starsAmount"));

            session.Click("Game/UI/BottomPanel/buttons/settingsButton");
            // Closing the settings popup plays the ButtonClicked sound, which shows up in the
            // console output.
            Assert.Contains("Play 'ButtonClicked'", Session.Output(() => session.Click("Game/UI/SettingsPopup/closeButton")));
        }

        [Fact]
        public void StandaloneComponentsFollowTheirSettings()
        {
            using var session = new Session().ToLobby();
            var hidden = Make<HideForPlatform>(("_platform", RuntimePlatform.Android));
            var shown = Make<HideForPlatform>(("_platform", RuntimePlatform.IPhonePlayer));
            var text = Make<MultiplatformText>(("_androidText", "Google Play"), ("_iosText", "App Store"));
            var link = Make<LinkButton>(("_link", "https://example.org/privacy"));
            var scaler = Make<HitScaler>();
            var switchView = Make<SwitchView>();
            var prize = Make<BlockPrizeView>();
            session.Game.Run(0.2f);
            // In this run the component set to Android is hidden and the one set to iPhone stays
            // shown; the multiplatform text likewise takes its Android value.
            Assert.Equal((false, true), (hidden.gameObject.activeSelf, shown.gameObject.activeSelf));
            Assert.Equal("Google Play", text.GetComponent<TextAdapter>().text);
            Assert.Contains("OpenURL: https://example.org/privacy", Session.Output(() => PlayerLoop.Click(link.gameObject)));

            scaler.transform.localScale = Vector3.one * 3;
            scaler.Hit();
            session.Game.Run(0.2f);
            // Hit brings a scale of 3 back to 1 within 0.2 seconds.
            Assert.Equal(1f, scaler.transform.localScale.x, 3);

            bool? switched = null;
            switchView.SwitchDone += isOn => switched = isOn;
            // The switch starts on; dragging its slider to the maximum must report false through
            // SwitchDone.
            switchView.InitializeSwitchView(true);
            var slider = switchView.GetComponentInChildren<Slider>(true);
            slider.value = slider.maxValue;
            Assert.False(switched);

            prize.BindBlock(new BlockModel { Count = 3 });
            // A block with Count 3 is shown as "X3".
            Assert.Equal("X3", prize.GetComponentInChildren<TextAdapter>(true).text);

            var blocks = ScriptableObject.CreateInstance<BlocksLib>();
            blocks.FromJson = Resources.Load<TextAsset>("BlocksLib");
            // The blocks library loaded from the BlocksLib JSON resource holds 7 blocks, and
            // GoldenFountain is the VIP one.
            blocks.DeserializeFromJson();
            Assert.Equal(7, blocks.BlockList.Count);
            Assert.True(blocks.BlockList.Single(block => block.Name == "GoldenFountain").IsVIP);
        }

        /// <summary>
        /// The object stays inactive while the component is added, the scene data filled in and the
        /// private fields set, so Unity runs Awake and OnEnable only on SetActive(true), with the
        /// settings already there.
        /// </summary>
        private static T Make<T>(params (string Field, object Value)[] values) where T : Component
        {
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.SetActive(false);
            var component = gameObject.AddComponent<T>();
            PlayerLoop.FillSceneData(gameObject);
            foreach (var (field, value) in values)
                typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
            gameObject.SetActive(true);
            return component;
        }
    }
}
