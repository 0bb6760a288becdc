/*
 * Drives the lobby through Session clicks and through economy services from the container to check
 * harvest coins, pack refills, the gallery and the store, asserting on shown texts, saved progress
 * and the fake backend. Progress reads the player progress the game uses, so a test can shift its
 * dates or amounts and then run the game briefly to let the views catch up. The assertions start
 * from 500 coins and 5 packs. Billing.Pays is a static switch that decides whether a purchase
 * succeeds, so each test that turns it on turns it off again in a finally block.
 */
using System;
using System.Linq;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Lobby.Views;
using Game.Scripts.Data;
using Game.Scripts.Game;
using Game.Scripts.Model;
using UnityEngine.Purchasing;
using Xunit;
using Zenject;

namespace ColorGarden.Tests
{
    public class EconomyTests
    {
        /// <summary>
        /// Path prefixes under the scene root for Click, Text and Shows; GalleryTile names the
        /// cloned tile buttons inside the gallery grid.
        /// </summary>
        private const string Top = "Game/UI/TopPanel/";
        private const string Gallery = "Game/UI/Gallery/panel/";
        private const string GalleryTile = Gallery + "gridContainer/levelButtonPrefab(Clone)";
        private const string Harvest = "Game/Popups/CollectHarvesting/";
        private const string Store = "Game/UI/Store/";

        /// <summary>
        /// Fetched on each use, so assignments in a test go to the progress the running game reads.
        /// </summary>
        private static PlayerProgressData Progress => PlayerProgression.GetPlayerProgress();

        /// <summary>
        /// Takes services from the project-wide Zenject container rather than a scene container.
        /// </summary>
        private static T Resolve<T>() => ProjectContext.Instance.Container.Resolve<T>();

        [Fact]
        public void GalleryListsTheMapsTilesSwitchesMapsOpensATileAndClosesToTheMap()
        {
            using var session = new Session().ToLobby();
            // Saves a tile as bought with energy and holding two stars, so the gallery should show
            // stars for it and open it without asking for energy.
            Resolve<IGameModel>().SaveTile(new TileState { MapId = "map_1", X = 1, Y = 0, EarnedStars = 2, IsBoughtByEnergy = true });
            session.Click("Game/UI/BottomPanel/buttons/galleryButton");
            // Opening the gallery hides the bottom panel's buttons, and closing it brings them
            // back.
            Assert.False(session.Shows("Game/UI/BottomPanel/buttons"));
            session.Click("Game/UI/WorldNavigationBar/rightNavButton");
            // Switching maps rebuilds the grid over several frames, so the test runs until both
            // the new title and the second tile are up; this map has just two tiles.
            Assert.True(session.Game.RunUntil(() => session.Text("Game/UI/WorldNavigationBar/worldTitle") == "Meadow" && session.Shows(GalleryTile + "[1]/button")));
            Assert.Equal(2, session.Game.Find(Gallery + "gridContainer").transform.childCount);
            // A tile clicked here must not ask for energy.
            session.Click(GalleryTile + "/button");
            Assert.False(session.Shows("Game/Popups/SpentEnergyForColorTile"));
            session.Click("Game/UI/WorldNavigationBar/leftNavButton");

            // Back on the first map, the test waits until the rebuilt grid has a locked tile at
            // [3].
            session.WaitFor(GalleryTile + "[3]/lock");
            // The first tile shows two of three stars and no price. The next tile costs one energy
            // with a recommended count of three, and clicking it opens the energy popup with that
            // cost.
            Assert.True(session.Shows(GalleryTile + "/starComponent/secondStar"));
            Assert.False(session.Shows(GalleryTile + "/starComponent/thirdStar") || session.Shows(GalleryTile + "/priceLabel"));
            Assert.Equal("x1", session.Text(GalleryTile + "[1]/priceLabel"));
            Assert.Equal("Recommended: 3", session.Text(GalleryTile + "[1]/starComponent/recommendedLabel"));
            session.Click(GalleryTile + "[1]/button");
            Assert.Equal("x1", session.Text("Game/Popups/SpentEnergyForColorTile/energyCount"));
            session.Click("Game/Popups/SpentEnergyForColorTile/closeButton");

            // Closing the gallery returns to the map view, shows its tiles and restores the first
            // map's title.
            session.Click(Gallery + "closeButton");
            Assert.False(session.Shows(Gallery));
            Assert.True(session.Shows("Game/UI/BottomPanel/buttons/galleryButton"));
            Assert.True(session.Shows("Game/TileManager/tilesContainer/Tile_1_1"));
            Assert.Equal("Garden", session.Text("Game/UI/WorldNavigationBar/worldTitle"));
        }

        [Fact]
        public void HarvestGrowsOfflineAndDuringPlayAndThePopupCollectsItWithOrWithoutAnAd()
        {
            // The first session only seeds progress: 10 coins an hour and a last accumulation ten
            // hours back. It saves them so that the second session, opening the same data folder,
            // applies them as offline gains.
            string folder;
            using (var first = new Session().ToLobby())
            {
                folder = first.DataFolder;
                Progress.HarvestingCoinsBonus = 10;
                Progress.GameWealth.PaidCoins.LastAccumulationCoinsDate = DateTime.Now.AddHours(-10);
                PlayerProgression.SavePlayerProgress();
            }

            using var session = new Session(dataFolder: folder);
            session.WaitFor(Top + "Coins/harvestText");
            // Ten offline hours at 10 an hour give +32, the same offline figure the service test
            // below expects; the popup shows it with one decimal.
            Assert.Equal("+32", session.Text(Top + "Coins/harvestText"));
            session.Click(Top + "Coins/collectButton");
            Assert.Equal("32.0", session.Text(Harvest + "coinsAmountText"));
            // Watching the ad doubles the harvest: 500 + 2 × 32 = 564.
            session.Click(Harvest + "watchAdAndMultiplyButton");
            Assert.True(session.Game.RunUntil(() => !session.Shows(Harvest)));
            Assert.Equal("564", session.Text(Top + "Coins/coinsText"));

            // Moving the last accumulation an hour back while the game runs adds a full hour, +10,
            // which the ad doubles to reach 584.
            Progress.GameWealth.PaidCoins.LastAccumulationCoinsDate = DateTime.Now.AddHours(-1);
            session.Game.Run(0.1f);
            Assert.Equal("+10", session.Text(Top + "Coins/harvestText"));
            session.Click(Top + "Coins/collectButton");
            session.Click(Harvest + "watchAdAndMultiplyButton");
            Assert.True(session.Game.RunUntil(() => !session.Shows(Harvest)));
            Assert.Equal("584", session.Text(Top + "Coins/coinsText"));

            // Collecting without the ad adds only the 10, giving 594, and empties the harvest to
            // +0.
            Progress.GameWealth.PaidCoins.LastAccumulationCoinsDate = DateTime.Now.AddHours(-1);
            session.Game.Run(0.1f);
            session.Click(Top + "Coins/collectButton");
            session.Click(Harvest + "collectButton");
            Assert.Equal("594", session.Text(Top + "Coins/coinsText"));
            Assert.Equal("+0", session.Text(Top + "Coins/harvestText"));
        }

        [Fact]
        public void PacksRefillWhenThePeriodPassesAndTheBoxShowsFullAtTheCap()
        {
            using var session = new Session().ToLobby();
            // A fresh lobby has 5 packs and a timer below 40 seconds.
            Assert.Equal("5", session.Text(Top + "BlockBox/packsText"));
            Assert.Matches("^00:00:[0-3][0-9]$", session.Text(Top + "BlockBox/timerText"));

            // An update date of now is due at once, so one refill adds 3 packs, taking 5 to 8, and
            // the timer restarts.
            Progress.GameWealth.BlockEnergy.UpdateDate = DateTime.Now;
            session.Game.Run(0.1f);
            Assert.Equal("8", session.Text(Top + "BlockBox/packsText"));
            Assert.Matches("^00:00:[0-3][0-9]$", session.Text(Top + "BlockBox/timerText"));

            // A date an hour back covers enough periods to reach the cap of 12, where the timer
            // reads Full.
            Progress.GameWealth.BlockEnergy.UpdateDate = DateTime.Now.AddHours(-1);
            session.Game.Run(0.1f);
            Assert.Equal("12", session.Text(Top + "BlockBox/packsText"));
            Assert.Equal("Full", session.Text(Top + "BlockBox/timerText"));
        }

        [Fact]
        public void StoreOpensFromEveryButtonAnUnpaidPurchaseFailsAndAPaidOneFliesInAndIsSaved()
        {
            using var session = new Session().ToLobby();
            // Each of the three buttons must open the same store with the small coin pack; the
            // assertion message names the button that failed.
            foreach (var button in new[] { "BottomPanel/buttons/storeButton", "TopPanel/BlockBox/addPacksButton", "TopPanel/Coins/addCoinsButton" })
            {
                session.Click("Game/UI/" + button);
                Assert.True(session.Shows(Store + "productsContainer/coins_small"), button);
                session.Click(Store + "closeButton");
            }

            session.Click("Game/UI/TopPanel/Coins/addCoinsButton");
            Assert.False(session.Shows("Game/UI/purchaseFailedAppearance"));
            // With Billing.Pays off, the purchase fails: the failure appearance shows, the store
            // stays open and coins stay at 500.
            session.Click(Store + "productsContainer/coins_small/buyButton");
            Assert.True(session.Shows("Game/UI/purchaseFailedAppearance"));
            Assert.True(session.Shows(Store));
            Assert.Equal("500", session.Text(Top + "Coins/coinsText"));

            // Pays is static, so the finally block resets it even if the click throws, and later
            // purchases stay unpaid.
            Billing.Pays = true;
            try
            {
                session.Click(Store + "productsContainer/coins_small/buyButton");
            }
            finally
            {
                Billing.Pays = false;
            }
            // A paid pack closes the store and flies its coins in over several frames, hence
            // RunUntil, until they reach 1,000; the backend's saved user data must reach the same
            // amount.
            Assert.True(session.Shows("Game/UI/purchaseCompletedAppearance"));
            Assert.False(session.Shows(Store));
            Assert.True(session.Game.RunUntil(() => session.Text(Top + "Coins/coinsText") == "1,000"));
            Assert.True(session.Game.RunUntil(() => session.Game.Backend.Users.Single().UserData?["GameWealth"]?["PaidCoins"]?["Amount"]?.ToObject<double>() == 1000));
        }

        [Fact]
        public void HarvestAccruesPerHourUpToADayWithTheVipBoostAnOfflineShareAndADailyAdLimit()
        {
            using var session = new Session().ToLobby();
            var economy = Resolve<EconomyController>();
            var offline = Resolve<OfflineGameWealthEconomyController>();
            var coins = Progress.GameWealth.PaidCoins;
            // At 10 an hour, 2 hours give 20 and 100 hours stop at a day's 240; with the VIP
            // boost, one hour gives 12.
            Progress.HarvestingCoinsBonus = 10;
            coins.HarvestedAmount = 0;
            economy.AddHarvestedCoins(2);
            Assert.Equal(20, coins.HarvestedAmount, 3);
            economy.AddHarvestedCoins(100);
            Assert.Equal(240, coins.HarvestedAmount, 3);
            coins.HarvestedAmount = 0;
            Progress.IsSubscribed = true;
            economy.AddHarvestedCoins(1);
            Assert.Equal(12, coins.HarvestedAmount, 3);
            Progress.IsSubscribed = false;

            // Ten offline hours yield 32 rather than 100, and a last date in the future adds
            // nothing.
            coins.HarvestedAmount = 0;
            coins.LastAccumulationCoinsDate = DateTime.Now.AddHours(-10);
            offline.ApplyOfflineGains();
            Assert.Equal(32, coins.HarvestedAmount, 3);
            coins.LastAccumulationCoinsDate = DateTime.Now.AddHours(1);
            offline.ApplyOfflineGains();
            Assert.Equal(32, coins.HarvestedAmount, 3);

            // Each collect with the ad doubles 10 to 20 for the first five of the day, and the
            // sixth adds just 10, so the total is before + 110.
            var before = coins.Amount;
            for (var i = 0; i < 6; i++)
            {
                coins.HarvestedAmount = 10;
                economy.CollectHarvestedCoins(true);
            }
            Assert.Equal(before + 5 * 20 + 10, coins.Amount, 2);
            // Setting the ad day to yesterday starts a new day, so the ad doubles again: before +
            // 130.
            Progress.HarvestingRVDay = DateTime.Today.AddDays(-1);
            coins.HarvestedAmount = 10;
            economy.CollectHarvestedCoins(true);
            Assert.Equal(before + 130, coins.Amount, 2);
        }

        [Fact]
        public void PacksRefillByWholePeriodsUpToTheCapWhichVipDoubles()
        {
            using var session = new Session().ToLobby();
            var economy = Resolve<EconomyController>();
            // The refill period comes from the config in hours, so the dates here are built from
            // it rather than fixed.
            var period = TimeSpan.FromHours(Resolve<GameResourcesConfig>().EnergyTimerPeriod);
            var energy = Progress.GameWealth.BlockEnergy;
            energy.Amount = 0;
            // Due half a period ago, the refill counts two whole periods at 3 packs each, taking 0
            // to 6. It moves the next date to half a period ahead, which falls inside the checked
            // range.
            energy.UpdateDate = DateTime.Now - period * 1.5;
            economy.UpdateEnergy();
            Assert.Equal(6, energy.Amount);
            Assert.InRange(energy.UpdateDate, DateTime.Now, DateTime.Now + period);

            // A day back fills only to the cap of 12. At the cap, UpdateDate becomes
            // DateTime.MinValue and the timer reads Full.
            energy.UpdateDate = DateTime.Now.AddDays(-1);
            economy.UpdateEnergy();
            Assert.Equal(12, energy.Amount);
            Assert.Equal(DateTime.MinValue, energy.UpdateDate);
            Assert.Equal("Full", economy.GetEnergyTimerText());

            // Subscribing raises the cap above 12, so the timer runs again and a due refill gives
            // 18.
            Progress.IsSubscribed = true;
            economy.UpdateEnergy();
            Assert.NotEqual("Full", economy.GetEnergyTimerText());
            energy.UpdateDate = DateTime.Now;
            economy.UpdateEnergy();
            Assert.Equal(18, energy.Amount);

            // An amount already over the cap is kept as it is, not cut back, and the timer stays
            // stopped.
            energy.Amount = 30;
            economy.UpdateEnergy();
            Assert.Equal(30, energy.Amount);
            Assert.Equal(DateTime.MinValue, energy.UpdateDate);
        }

        [Fact]
        public void OnlyAPaidPurchaseGrantsPacksOrVipAndVipPlayersGetTheVipStore()
        {
            using var session = new Session().ToLobby();
            var products = Resolve<PurchaseStoreConfig>().Products;
            var packs = products.First(p => p.RewardType == RewardType.Energy);
            var energy = Progress.GameWealth.BlockEnergy;
            // Stays null until the callback runs. The unpaid buy reports false and grants nothing,
            // leaving 5 packs.
            bool? paid = null;
            PurchaseStore.Buy(packs, result => paid = result);
            Assert.False(paid);
            Assert.Equal(5, energy.Amount);

            // Once paid, the pack adds 5 packs, and VIP makes the player subscribed and brings
            // packs to 20.
            Billing.Pays = true;
            try
            {
                PurchaseStore.Buy(packs);
                Assert.Equal(10, energy.Amount);
                PurchaseStore.Buy(products.First(p => p.RewardType == RewardType.Vip));
            }
            finally
            {
                Billing.Pays = false;
            }
            Assert.True(Progress.IsSubscribed);
            Assert.Equal(20, energy.Amount);
            // After a few seconds of play, the add-packs button opens the VIP store instead of the
            // plain one.
            session.Game.Run(5);
            session.Click("Game/UI/TopPanel/BlockBox/addPacksButton");
            Assert.True(session.Shows("Game/UI/VipStore/productsContainer/vip_packs_small"));
        }
    }
}
