// The player's stand-in for the game's three Unity scenes (build indexes 0 Init, 1 Loader, 2 Game).
namespace Player
{
    public static class Scenes
    {
        public static readonly SceneEntry[] Init =
        {
            new SceneEntry("InitSceneEntryPoint", new[] { "InitSceneEntryPoint" })
        };

        public static readonly SceneEntry[] Loader =
        {
            new SceneEntry("GameEntryPoint", new[] { "GameEntryPoint" }),
            new SceneEntry("TermsPopup", new[] { "TermsPopup" }, Active: false)
        };

        /// <summary>
        /// Entries on one path, like the settings close button, add their components to one object.
        /// MapUnlockAnimation plays the part of the popup's animation clip.
        /// </summary>
        public static readonly SceneEntry[] Game =
        {
            new SceneEntry("GameManager", new[] { "GameManager" }),
            new SceneEntry("GameLogic", new[] { "GameLogic" }),
            new SceneEntry("TileManager", new[] { "TileManager" }),
            new SceneEntry("BlockManager", new[] { "BlockManager" }),
            new SceneEntry("TileImageProvider", new[] { "TileImageProvider" }),
            new SceneEntry("GameConfiguration", new[] { "GameConfiguration" }),
            new SceneEntry("LocalizationManager", new[] { "LocalizationManager" }),
            new SceneEntry("Tutorial", new[] { "Tutorial" }),
            new SceneEntry("Panner", new[] { "Panner" }),
            new SceneEntry("PhotoshootHelper", new[] { "PhotoshootHelper" }),
            new SceneEntry("UI", new[] { "MainUI", "GameUIManager" }),
            new SceneEntry("UI/TopPanel", new[] { "TopPanelView" }),
            new SceneEntry("UI/TopPanel/BlockBox", new[] { "BlockBoxView" }),
            new SceneEntry("UI/TopPanel/Coins", new[] { "CoinsView" }),
            new SceneEntry("UI/WorldNavigationBar", new[] { "WorldNavigationBar" }),
            new SceneEntry("UI/BottomPanel", new[] { "BottomPanelView" }),
            new SceneEntry("UI/Gallery", new[] { "GalleryUI" }),
            new SceneEntry("UI/Gallery/panel", new string[0], Active: false),
            new SceneEntry("UI/Gallery/panel/gridContainer", new string[0]),
            new SceneEntry("UI/Gallery/panel/closeButton", new[] { "Button" }),
            new SceneEntry("UI/TileBuilder/BlockSelector", new[] { "BlockSelectorView" }, Active: false),
            new SceneEntry("UI/TileBuilder/Progress", new[] { "TileProgressView" }, Active: false),
            new SceneEntry("UI/TileBuilder/BackButton", new[] { "TileBackButtonView" }, Active: false),
            new SceneEntry("UI/TileBuilder/ResetButton", new[] { "InteractiveButton" }, Active: false),
            new SceneEntry("UI/TileBuilder/ShareButton", new[] { "ShareButton" }, Active: false),
            new SceneEntry("UI/DebugPanel", new[] { "DebugPanelView" }, Active: false),
            new SceneEntry("UI/DebugPanel/panel", new string[0]),
            new SceneEntry("UI/DebugPanel/panel/adsButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/resetButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/coinsButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/energyButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/vipButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/expButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/cheatButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/proxyButton", new[] { "Button" }),
            new SceneEntry("UI/DebugPanel/panel/adsButton/adsButtonText", new[] { "TextMeshProUGUI" }),
            new SceneEntry("UI/DebugPanel/panel/proxyButton/proxyButtonText", new[] { "TextMeshProUGUI" }),
            new SceneEntry("UI/DebugPanel/panel/proxyIpInput", new[] { "TMP_InputField" }),
            new SceneEntry("UI/SettingsPopup", new[] { "SettingsPopup" }, Active: false),
            new SceneEntry("UI/SettingsPopup/closeButton", new[] { "Button" }),
            new SceneEntry("UI/SettingsPopup/closeButton", new[] { "ButtonSound" }),
            new SceneEntry("UI/SettingsPopup/rateUsPanel/rateButton", new[] { "Button" }),
            new SceneEntry("UI/SettingsPopup/rateUsPanel/laterButton", new[] { "Button" }),
            new SceneEntry("UI/Store", new[] { "PurchaseStore" }, "PurchaseStore", false),
            new SceneEntry("UI/VipStore", new[] { "VipPurchaseStore" }, "PurchaseVIPStore", false),
            new SceneEntry("UI/purchaseCompletedAppearance", new[] { "UIAppearance" }, Active: false),
            new SceneEntry("UI/purchaseFailedAppearance", new[] { "UIAppearance" }, Active: false),
            new SceneEntry("Popups", new[] { "PopupManager" }),
            new SceneEntry("Popups/SpentEnergyForColorTile", new[] { "SpentEnergyForColorTilePopup" }, Active: false),
            new SceneEntry("Popups/OutOfEnergy", new[] { "OutOfEnergyPopup" }, Active: false),
            new SceneEntry("Popups/OutOfCoins", new[] { "OutOfCoinsPopup" }, Active: false),
            new SceneEntry("Popups/Vip", new[] { "VipPopup" }, Active: false),
            new SceneEntry("Popups/VipMember", new[] { "VipMemberPopup" }, Active: false),
            new SceneEntry("Popups/MapUnlock", new[] { "MapUnlockPopup" }, Active: false),
            new SceneEntry("Popups/MapUnlockAnimated", new[] { "MapUnlockAnimatedPopup", "MapUnlockAnimation" }, Active: false),
            new SceneEntry("Popups/MapUnlockEffect", new[] { "MapUnlockEffect" }),
            new SceneEntry("Popups/MapUnlockEffect/visual", new string[0], Active: false),
            new SceneEntry("Popups/CollectHarvesting", new[] { "CollectHarvestingPopup" }, Active: false),
            new SceneEntry("Popups/CollectCoinsFromRV", new[] { "CollectCoinsFromRVPopup" }, "CoinsFromRV", false),
            new SceneEntry("Popups/CollectEnergyFromRV", new[] { "CollectEnergyFromRVPopup" }, "EnergyFromRV", false),
            new SceneEntry("Popups/Cheat", new[] { "CheatPopup" }, Active: false)
        };
    }
}
