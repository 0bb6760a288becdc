/*
 * Covers starting and saving: the backend calls made at sign-in, as recorded in Game.Backend.Log,
 * later starts on the same data folder, the choice between the local save and the server copy,
 * saving on leaving a tile with renewal of an expired session, notifications scheduled on quit,
 * and the console Program.Main loop. Several tests run Sessions one after another on one folder to
 * stand for later app starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts;
using Unity.Notifications.Android;
using Xunit;

namespace ColorGarden.Tests
{
    public class StartTests
    {
        private const string Packs = "Game/UI/TopPanel/BlockBox/packsText";

        [Fact]
        public void FirstStartSignsInAndReachesTheLobbyAfterAgree()
        {
            using var session = new Session();
            session.WaitFor("Loader/TermsPopup/agreeButton");
            session.ToLobby();
            Assert.Equal("Garden", session.Text("Game/UI/WorldNavigationBar/worldTitle"));
            Assert.False(session.Shows("Loader"));
            // A first start registers, logs in and loads the user data, in that order.
            Assert.Equal(new[] { "register 200", "login 200", "get-user-data 200" }, session.Game.Backend.Log);
        }

        [Fact]
        public void LaterStartRefreshesAndARefusedRefreshRegistersAgain()
        {
            var folder = Directory.CreateTempSubdirectory("colorgarden").FullName;
            // The first session is disposed before the next starts, so the later start finds the
            // stored credentials and refreshes instead of registering.
            new Session(dataFolder: folder).ToLobby().Dispose();

            using (var later = new Session(dataFolder: folder))
            {
                later.WaitFor(Packs);
                Assert.Equal(new[] { "refresh 200", "get-user-data 200" }, later.Game.Backend.Log);
            }

            // With the backend's user file deleted the refresh is refused with 401, and the game
            // falls back to registering and logging in again.
            File.Delete(Path.Combine(folder, "backend", "backend-users.json"));
            using var refused = new Session(dataFolder: folder);
            refused.WaitFor(Packs);
            Assert.Equal(new[] { "refresh 401", "register 200", "login 200", "get-user-data 200" }, refused.Game.Backend.Log);
        }

        [Fact]
        public void ABackendThatDoesNotAnswerLeavesTheGamePlayable()
        {
            // Port 1 on the loopback address gives a backend that never answers; the game must
            // still reach the lobby and take a tile's packs.
            using var session = new Session(backendUrl: "http://127.0.0.1:1/");
            session.ToLobby();
            ColourOneBlockAndLeave(session, "Tile_0_0");
            session.WaitFor(Packs);
            Assert.Equal("4", session.Text(Packs));
        }

        [Fact]
        public void TheServerCopyIsTakenOnlyWhenItsCachedIdIsNewer()
        {
            var folder = Directory.CreateTempSubdirectory("colorgarden").FullName;
            using (var first = new Session(dataFolder: folder).ToLobby())
            {
                ColourOneBlockAndLeave(first, "Tile_0_0");
                // Waits until the server holds the save made after the first tile.
                Assert.True(first.Game.RunUntil(() => first.Game.Backend.Log.Contains("set-user-data 200")));
                first.OpenTile("Tile_0_1");
                first.Click("Game/UI/TileBuilder/BackButton/backButton");
            }

            // With PlayerPrefs.json kept, the local save wins and shows 2 packs, which includes
            // the second tile.
            using (var local = new Session(dataFolder: folder))
            {
                local.WaitFor(Packs);
                Assert.Equal("2", local.Text(Packs));
            }

            File.Delete(Path.Combine(folder, "PlayerPrefs.json"));
            // With PlayerPrefs.json deleted, the server copy saved after the first tile is taken,
            // showing 4 packs.
            using var server = new Session(dataFolder: folder).ToLobby();
            Assert.Equal("4", server.Text(Packs));
        }

        [Fact]
        public void LeavingAColouredTileSavesLocallyAndRenewsAnExpiredSessionToSave()
        {
            using var session = new Session(sessionLifetime: TimeSpan.FromSeconds(1)).ToLobby();
            // Sleeping past the 1-second session lifetime expires the session, so the save is
            // refused and then retried after a refresh.
            Thread.Sleep(1100);
            ColourOneBlockAndLeave(session, "Tile_0_0");
            Assert.True(session.Game.RunUntil(() => session.Game.Backend.Users.Single().UserData != null, 5));

            Assert.Equal(new[] { "set-user-data 401", "refresh 200", "set-user-data 200" }, session.Game.Backend.Log.TakeLast(3));
            // The tile's key must be in the local PlayerPrefs file and in the server copy.
            Assert.Contains("map_1_0_0", File.ReadAllText(Path.Combine(session.DataFolder, "PlayerPrefs.json")));
            Assert.Contains("map_1_0_0", session.Game.Backend.Users.Single().UserData.ToString());
        }

        [Fact]
        public void LosingFocusSchedulesTheNotificationsUnlessTheyAreOff()
        {
            using var session = new Session().ToLobby();
            // quit takes focus away, which schedules the three notifications whose titles are
            // checked here.
            session.Do("quit");
            var titles = string.Join(", ", AndroidNotificationCenter.ScheduledNotifications.Select(n => n.Title));
            Assert.Contains("Your garden misses you", titles);
            Assert.Contains("12 packs ready", titles);
            Assert.Contains("Your garden made", titles);

            // Focus is given back before the second quit, so that with notify-me turned off the
            // empty schedule comes from that setting.
            UnityEngine.PlayerLoop.SetFocus(true);
            GameManager.instance.UpdateIsNotifyMe(false);
            session.Do("quit");
            Assert.Empty(AndroidNotificationCenter.ScheduledNotifications);
        }

        [Fact]
        public void ThePlayerRunsAFrameAfterEachTypedCommandSoATapFindsTheReopenedTile()
        {
            const string block = "click Game/UI/TileBuilder/BlockSelector/blockButtonContainer/blockButtonPrefab(Clone)\n";
            const string tile = "click Game/TileManager/tilesContainer/Tile_0_0\n";
            // Program.Main runs on scripted stdin instead of through Session, so
            // persistentDataPath is pointed at a fresh folder by hand.
            UnityEngine.Application.persistentDataPath = Directory.CreateTempSubdirectory("colorgarden").FullName;
            Console.SetIn(new StringReader("wait 2\nclick Loader/TermsPopup/agreeButton\nwait 2\n" + tile + "click Game/Popups/SpentEnergyForColorTile/submitButton\n"
                + block + "click Game/BlockManager/blocksContainer/Block_0_0_0\nclick Game/UI/TileBuilder/BackButton/backButton\nwait 2\n"
                + tile + block + "click Game/BlockManager/blocksContainer/Block_0_0_1\ntree\n"));
            var output = Session.Output(() => global::Player.Program.Main(new string[0]));
            // Tile_0_0 has 4+4+3+1 = 12 cells, and two coloured cells are 2/12, shown as "17%";
            // this only holds if the tap on the reopened tile reached it.
            Assert.Contains("Game/UI/TileBuilder/Progress/progressText \"17%\"", output);
            Assert.DoesNotContain("label \"1\"", output);
        }

        /// <summary>
        /// Opens the tile, colours cell 0_0_0 with the first block button and backs out, which
        /// saves the tile.
        /// </summary>
        private static void ColourOneBlockAndLeave(Session session, string tile)
        {
            session.OpenTile(tile);
            session.Click("Game/UI/TileBuilder/BlockSelector/blockButtonContainer/blockButtonPrefab(Clone)");
            session.Click("Game/BlockManager/blocksContainer/Block_0_0_0");
            session.Click("Game/UI/TileBuilder/BackButton/backButton");
        }
    }
}
