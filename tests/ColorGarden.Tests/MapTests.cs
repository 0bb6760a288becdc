/*
 * Plays the map screen end to end: world navigation and the star lock, tapping tiles to spend
 * packs or open the VIP popup, the out-of-packs popup with its store and rewarded ad, star-based
 * world unlocking, the pack refill timer and the per-map daily ad limit. Each test builds its own
 * Session, reaches the lobby with ToLobby and then drives the game by clicking scene paths,
 * asserting on shown text or on GameManager and GameLogic state. Paths are built by appending
 * child names to the constants below. Buy opens a tile and backs straight out, which spends the
 * tile's packs without colouring anything.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.UI.GameTopPanel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ColorGarden.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Constants ending in "/" are prefixes that get a child name appended; Packs names the
        /// top-panel text element directly, and FlyingPack is the full path of the pack that flies
        /// to the block box after an ad.
        /// </summary>
        private const string Tiles = "Game/TileManager/tilesContainer/";
        private const string Nav = "Game/UI/WorldNavigationBar/";
        private const string Packs = "Game/UI/TopPanel/BlockBox/packsText";
        private const string Spend = "Game/Popups/SpentEnergyForColorTile/";
        private const string OutOfPacks = "Game/Popups/OutOfEnergy/";
        private const string Collect = "Game/Popups/CollectEnergyFromRV/";
        /// <summary>
        /// Only development sessions get this panel, so every test here that clicks it creates its
        /// Session with development: true.
        /// </summary>
        private const string Debug = "Game/UI/DebugPanel/";
        private const string FlyingPack = "MovingObjectContainer(Clone)/BodyHolder/packMovingObject(Clone)";

        [Fact]
        public void ArrowsLoadTheNextMapWithItsTitleAndLockWhichStarsOpen()
        {
            // Development mode is needed because the debug panel's expButton is used below to pass
            // the star lock.
            using var session = new Session(development: true).ToLobby();
            // Do sends the click without the 0.2 and 0.5 second runs that Click adds, so the
            // loading screen is still up when its text is read.
            Assert.StartsWith("clicked", session.Do("click " + Nav + "rightNavButton"));
            Assert.Equal("Loading...", session.Text("LoadingScreen(Clone)/loadingText"));
            session.Game.Run(1);
            Assert.False(session.Shows("LoadingScreen(Clone)"));
            Assert.Equal("Meadow", session.Text(Nav + "worldTitle"));
            // Meadow is locked behind 4 stars, and while it is locked a tile tap opens no spend
            // popup.
            Assert.Equal("4", session.Text("Game/UI/TopPanel/lockMapView/starsAmount"));
            session.Click(Tiles + "Tile_0_0");
            Assert.False(session.Shows(Spend));

            session.Click(Debug + "debugButton");
            session.Click(Debug + "panel/expButton");
            // With the stars added, the unlock animation shows the 4 stars the lock asked for,
            // together with its effect.
            Assert.Equal("4", session.Text("Game/Popups/MapUnlockAnimated/starsAmount"));
            Assert.True(session.Shows("Game/Popups/MapUnlockEffect/visual"));
            // Two seconds let the unlock animation finish, and both it and the lock view must then
            // be gone.
            session.Game.Run(2);
            Assert.False(session.Shows("Game/Popups/MapUnlockAnimated"));
            Assert.False(session.Shows("Game/UI/TopPanel/lockMapView"));

            session.Click(Nav + "leftNavButton");
            Assert.Equal("Garden", session.Text(Nav + "worldTitle"));

            // Ending a drag on a tile must not move the panner: the content position is captured,
            // OnEndDrag is called directly with a 50-pixel delta, one second runs and the position
            // must be unchanged.
            var content = session.Game.Find("Game/Panner/content").transform;
            var panned = content.localPosition;
            ((IEndDragHandler)session.Game.Find(Tiles + "Tile_0_0").GetComponent<TileView>()).OnEndDrag(new PointerEventData { delta = new Vector2(50, 0) });
            session.Game.Run(1);
            Assert.Equal(panned, content.localPosition);
        }

        [Fact]
        public void TappedTileOpensVipPopupOrSpendsPacksOnceThenOpensTheBuilder()
        {
            using var session = new Session().ToLobby();
            // Tile_1_1 is a VIP tile, so the tap opens the VIP popup, and closing it must not lead
            // on to the spend popup.
            session.Click(Tiles + "Tile_1_1");
            session.Click("Game/Popups/Vip/closeButton");
            Assert.False(session.Shows(Spend));

            session.Click(Tiles + "Tile_0_1");
            // Tile_0_1 costs two packs, shown as "x2", and the popup must carry a rendered preview
            // texture.
            Assert.Equal("x2", session.Text(Spend + "energyCount"));
            Assert.NotNull(session.Game.Find(Spend + "tilePreviewImage").GetComponent<RawImage>().texture);
            session.Click(Spend + "submitButton");
            session.WaitFor("Game/UI/TileBuilder/BlockSelector");
            // The 2-pack spend leaves 3 packs on the top panel.
            Assert.Equal("3", session.Text(Packs));

            session.Click("Game/UI/TileBuilder/BackButton/backButton");
            // A tile already bought goes straight to the builder on the next tap, and the pack
            // count stays at 3.
            session.Click(Tiles + "Tile_0_1");
            Assert.True(session.Shows("Game/UI/TileBuilder/BlockSelector"));
            Assert.Equal("3", session.Text(Packs));
        }

        [Fact]
        public void OutOfPacksOffersTheStoreAndAnAdWhosePacksFlyToTheBlockBox()
        {
            using var session = new Session(development: true).ToLobby();
            // Each Buy spends 2 packs, which leaves 1 pack; that is too few for Meadow's Tile_1_0,
            // so OpenTile there ends in the out-of-packs popup.
            Buy(session, "Tile_0_1");
            Buy(session, "Tile_1_0");
            session.Click(Debug + "debugButton");
            session.Click(Debug + "panel/expButton");
            session.Click(Nav + "rightNavButton");
            session.OpenTile("Tile_1_0");
            session.Click(OutOfPacks + "refillButton");
            // The refill button opens the store, where the small pack product is checked by its
            // title.
            Assert.Equal("5 packs", session.Text("Game/UI/Store/productsContainer/packs_small/titleText"));
            session.Click("Game/UI/Store/closeButton");

            session.OpenTile("Tile_1_0");
            Assert.Equal("Get 1 pack", session.Text(OutOfPacks + "rewardRVLabel"));
            session.Click(OutOfPacks + "getRewardButton");
            Assert.Equal("1 PACK", session.Text(Collect + "amountText"));
            session.Click(Collect + "submitButton");
            Assert.True(session.Shows(FlyingPack));
            // RunUntil gives the flying pack up to 5 seconds to land and disappear.
            Assert.True(session.Game.RunUntil(() => !session.Shows(FlyingPack), 5));
            // The 1 pack left after the two buys plus the ad's 1 pack gives 2, and the
            // out-of-packs popup must have closed.
            Assert.Equal("2", session.Text(Packs));
            Assert.False(session.Shows(OutOfPacks));
        }

        /// <summary>
        /// 3 stars is one short of Meadow's 4, so nothing is offered; 4 stars makes Meadow the
        /// world to unlock.
        /// </summary>
        [Theory]
        [InlineData(3, null)]
        [InlineData(4, "Meadow")]
        public void StarsUnlockTheNextWorldWhichThePopupOffersAfterATile(int stars, string offered)
        {
            using var session = new Session().ToLobby();
            // Stars are written straight into the model, before any tile is bought, so the top
            // panel reports the next world from that value alone.
            GameLogic.instance.GameModel.UserProgression.StarsCollected = stars;
            Assert.Equal(offered, TopPanelView.instance.NextUnlockWorld?.MapName);

            Buy(session, "Tile_0_0");
            // Text returns null when the MapUnlock popup is absent, so for 3 stars this asserts
            // that no popup appeared.
            Assert.Equal(offered, session.Text("Game/Popups/MapUnlock/worldNameLabel"));
            if (offered == null)
                return;
            session.Click("Game/Popups/MapUnlock/navigateToUnlockMapButton");
            Assert.Equal("Meadow", session.Text(Nav + "worldTitle"));
            Assert.False(session.Shows("Game/UI/TopPanel/lockMapView"));
            // Once Meadow is open there is no next world left to offer.
            Assert.Null(TopPanelView.instance.NextUnlockWorld);
        }

        [Fact]
        public void SpendingFromTheCapStartsTheRefillTimerAndLaterSpendsKeepIt()
        {
            using var session = new Session(development: true).ToLobby();
            session.Click(Debug + "debugButton");
            // The energy cheat fills the packs to the cap of 12, and the timer reads "Full" while
            // at the cap.
            session.Click(Debug + "panel/energyButton");
            Assert.Equal("12", session.Text(Packs));
            Assert.Equal("Full", session.Text("Game/UI/TopPanel/BlockBox/timerText"));

            Buy(session, "Tile_0_1");
            // energy is read live, so later asserts on it see the values after the next Buy.
            var energy = GameManager.instance.GetBlockEnergy();
            Assert.Equal(10, energy.Amount);
            // Spending from the cap (12 to 10) starts the refill timer; the 25 to 36 second window
            // leaves slack for the frames Buy and Click run.
            Assert.InRange(energy.UpdateDate, DateTime.Now.AddSeconds(25), DateTime.Now.AddSeconds(36));
            Assert.True(GameLogic.instance.GameModel.GetTileState("map_1", new UnityEngine.Vector2Int(0, 1)).IsBoughtByEnergy);
            var started = energy.UpdateDate;

            // A second spend below the cap (10 to 8) must keep the UpdateDate set by the first
            // spend.
            Buy(session, "Tile_1_0");
            Assert.Equal(8, energy.Amount);
            Assert.Equal(started, energy.UpdateDate);
        }

        [Fact]
        public void EnergyAdsStopAtTheDailyLimitOfTheMapShowTheCountdownAndResetAfterIt()
        {
            using var session = new Session().ToLobby();
            var manager = GameManager.instance;
            // Packs are emptied and map_1's ad counter is set to 4, so the one ad watched below
            // brings it to 5, where this test expects the limit.
            manager.UpdateBlockEnergyAmount(0, BlockEnergyType.Normal, "test", true);
            manager.UpdateEnergyRVCounter(4, "map_1");
            session.OpenTile("Tile_0_1");
            // After the notify switch is flipped, the notify-me flag must read false, both here
            // and after the popup reopens.
            session.Click(OutOfPacks + "switchButton");
            Assert.False(manager.GetIsNotifyMe());
            session.Click(OutOfPacks + "getRewardButton");
            session.Click(Collect + "submitButton");
            Assert.True(session.Game.RunUntil(() => !session.Shows(FlyingPack), 5));
            // Half a second more lets the counter and the next-ad date be stored before they are
            // read.
            session.Game.Run(0.5f);

            Assert.Equal(5, manager.GetEnergyRVCounter("map_1"));
            // The next ad for map_1 is about 24 hours away, while map_2 still has ads, so the
            // limit is kept per map.
            Assert.InRange(manager.GetNextRVEnergyDate("map_1"), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));
            Assert.True(manager.IsEnergyRVAvailable("map_2"));
            session.OpenTile("Tile_0_1");
            Assert.False(session.Game.Find(OutOfPacks + "getRewardButton").GetComponent<Button>().interactable);
            // At the limit the reward button is disabled and its label shows the countdown, which
            // starts at "23:59:".
            Assert.StartsWith("23:59:", session.Text(OutOfPacks + "rewardRVLabel"));
            Assert.False(manager.GetIsNotifyMe());

            // Moving map_1's next-ad date one second into the past makes ads available again with
            // the counter back at 0, and within 0.2 seconds the label returns to the offer.
            manager.UpdateNextEnergyRVDate(DateTime.Now.AddSeconds(-1), "map_1");
            Assert.True(manager.IsEnergyRVAvailable("map_1"));
            Assert.Equal(0, manager.GetEnergyRVCounter("map_1"));
            session.Game.Run(0.2f);
            Assert.Equal("Get 1 pack", session.Text(OutOfPacks + "rewardRVLabel"));
        }

        /// <summary>
        /// Opening a tile spends its packs; backing out without colouring and running one second
        /// returns to a settled lobby.
        /// </summary>
        private static void Buy(Session session, string tile)
        {
            session.OpenTile(tile);
            session.Click("Game/UI/TileBuilder/BackButton/backButton");
            session.Game.Run(1);
        }
    }
}
