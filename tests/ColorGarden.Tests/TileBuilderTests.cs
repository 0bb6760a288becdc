/*
 * Drives the tile builder: picking a block button, tapping its cells, and the stars, coins,
 * decorations, VIP blocks, coin ads, sharing and layer counts that follow, plus a direct test of
 * the AtoB flying-object controller. Colour turns short strings into button and cell clicks, and
 * Base00 and Base10 hold the four base blocks of the two tiles used. Model reads the live game
 * model of whichever session is running.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.AtoB;
using Infra.Controllers.Core;
using UnityEngine;
using Xunit;
using Zenject;

namespace ColorGarden.Tests
{
    public class TileBuilderTests
    {
        private const string Cell = "Game/BlockManager/blocksContainer/Block_";
        private const string Button = "Game/UI/TileBuilder/BlockSelector/blockButtonContainer/blockButtonPrefab(Clone)";
        private const string Coins = "Game/UI/TopPanel/Coins/coinsText";
        private const string Stars = "Game/UI/TopPanel/starsText";
        private const string Back = "Game/UI/TileBuilder/BackButton/backButton";
        private const string Share = "Game/UI/TileBuilder/ShareButton/button";
        private const string OutOfCoins = "Game/Popups/OutOfCoins/";

        // Tile_0_0 (decorations cost 10) and Tile_1_0 (15, with a VIP block on layer 2): "button cells..." per block.
        private static readonly string[] Base00 = { "0 0_0_0 0_0_1", "1 1_0_0 1_0_1", "0 0_1_0 1_1_0", "1 0_1_1 1_1_1" };
        private static readonly string[] Base10 = { "0 0_0_0 1_0_0", "1 0_0_1 1_0_1", "0 1_1_0 1_1_1", "1 0_1_0 0_1_1" };

        /// <summary>
        /// Builds a new lobby session and opens the tile through the spend popup; the caller owns
        /// and disposes the session.
        /// </summary>
        private static Session OpenTile(string tile)
        {
            var session = new Session().ToLobby();
            session.OpenTile("Tile_" + tile);
            return session;
        }

        /// <summary>
        /// For "1 1_0_0 1_0_1" it clicks Button[1] and then Block_1_0_0 and Block_1_0_1; one second
        /// runs after each block and four at the end, so stars, coins and popups have settled
        /// before the caller asserts.
        /// </summary>
        private static void Colour(Session session, params string[] blocks)
        {
            foreach (var parts in blocks.Select(block => block.Split(' ')))
            {
                // Button index 0 is addressed by the bare path, and later buttons by an "[n]"
                // suffix.
                session.Click(parts[0] == "0" ? Button : Button + "[" + parts[0] + "]");
                foreach (var cell in parts.Skip(1))
                    session.Click(Cell + cell);
                session.Game.Run(1);
            }
            session.Game.Run(4);
        }

        private static Game.Scripts.Model.GameModel Model => GameLogic.instance.GameModel;

        [Fact]
        public void ColouringATileEarnsAStarOpensDecorationsAndBackSavesAndAsksToRateOnce()
        {
            using var session = OpenTile("1_0");
            // The first block button shows its index 1 in the label as it is spelled in the scene.
            Assert.Equal("1", session.Text(Button + "/intexLabel"));
            Colour(session, Base10[0]);
            Assert.True(session.Shows(Button + "/checkMark"));
            Colour(session, Base10.Skip(1).ToArray());
            // All four base blocks earn the first star, and the first decoration button then shows
            // its price of 15.
            Assert.Equal("1", session.Text(Stars));
            Assert.Equal("15", session.Text(Button + "/priceLabel"));
            var content = session.Game.Find("Game/Panner/content").transform;
            // After a pan, the reset button must bring the content back to zero position and unit
            // scale.
            Panner.instance.Pan(new Vector2(40, 40));
            session.Click("Game/UI/TileBuilder/ResetButton/button");
            Assert.Equal((Vector3.zero, Vector3.one), (content.localPosition, content.localScale));

            // The second button is the VIP block, and tapping it opens the VIP popup instead of
            // selecting it.
            Assert.Equal("V.I.P", session.Text(Button + "[1]/priceLabel"));
            session.Click(Button + "[1]");
            session.Click("Game/Popups/Vip/closeButton");
            // Console output is captured only around the back click to catch the tile_played
            // event, and the writer is restored in finally.
            var output = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                session.Click(Back);
            }
            finally
            {
                Console.SetOut(output);
            }
            Assert.Contains("tile_played", log.ToString());
            // Leaving the first coloured tile shows the rate-us panel, and the save holding
            // map_1_1_0 must reach the server.
            session.WaitFor("Game/UI/SettingsPopup/rateUsPanel");
            Assert.True(session.Game.RunUntil(() => session.Game.Backend.Users[0].UserData?.ToString().Contains("map_1_1_0") == true));

            session.Click("Game/UI/SettingsPopup/closeButton");
            session.Click("Game/TileManager/tilesContainer/Tile_1_0");
            // Leaving the same tile a second time must not bring the settings popup back, so the
            // rating is asked once.
            session.Click(Back);
            Assert.False(session.Shows("Game/UI/SettingsPopup"));
        }

        [Fact]
        public void OutOfCoinsOpensTheStoreOrGivesCoinsForAnAdUntilTheDailyLimit()
        {
            using var session = OpenTile("1_0");
            Colour(session, Base10);
            // With coins at zero, tapping decoration cell 0_2_0 opens the out-of-coins popup,
            // whose refill button leads to the store.
            GameManager.instance.UpdateCoinsAmount(0);
            session.Click(Button);
            session.Click(Cell + "0_2_0");
            session.Click(OutOfCoins + "refillButton");
            session.WaitFor("Game/UI/Store/closeButton");
            session.Click("Game/UI/Store/closeButton");

            // With map_1's coin-ad counter at 2, one ad of 100 coins is still allowed and the next
            // attempt finds the button disabled.
            GameManager.instance.UpdateCoinsRVCounter(2, "map_1");
            session.Click(Cell + "0_2_0");
            Assert.Equal("Free 100 coins", session.Text(OutOfCoins + "rewardRVLabel"));
            session.Click(OutOfCoins + "getADsRewardButton");
            session.Click("Game/Popups/CollectCoinsFromRV/submitButton");
            Assert.True(session.Game.RunUntil(() => session.Text(Coins) == "100"));

            GameManager.instance.UpdateCoinsAmount(0);
            session.Click(Cell + "0_2_0");
            // The button's line in the scene tree is read to find the disabled marker, and the
            // label then shows an hh:mm:ss countdown.
            Assert.Contains("[button disabled]", session.Game.Tree().Split('\n').Single(line => line.Contains("getADsRewardButton")));
            Assert.Matches(@"^\d\d:\d\d:\d\d$", session.Text(OutOfCoins + "rewardRVLabel"));
        }

        [Fact]
        public void LayersCountRealCellsOnlyAndAReopenedTileKeepsItsRemainingCells()
        {
            using var session = OpenTile("0_0");
            // Tile_0_0's layers hold 4, 4, 3 and 1 real cells.
            Assert.Equal(new[] { 4, 4, 3, 1 }, Enumerable.Range(0, 4).Select(y => Model.GetAllBlocksForHeightLevel(y, Model.CurrenLevelData)));
            session.Click(Button);
            // 1_0_0 belongs to block 1, so tapping it with button 0 colours nothing and 4 cells
            // remain in the layer.
            session.Click(Cell + "1_0_0");
            Assert.Equal(4, Model.CurrentTiles);
            session.Click(Cell + "0_0_0");
            session.Click(Back);

            session.Click("Game/TileManager/tilesContainer/Tile_0_0");
            // The correct tap on 0_0_0 is kept across leaving and reopening, so 3 cells remain.
            Assert.Equal(3, Model.CurrentTiles);
            Assert.False(session.Shows(Cell + "0_0_0/text"));
            // Finishing layer 0 moves to layer 1, with its 4 cells and their labels shown.
            Colour(session, "0 0_0_1", "1 1_0_0 1_0_1");
            Assert.Equal((1, 4), (Model.CurrentYHeight, Model.CurrentTiles));
            Assert.True(session.Shows(Cell + "0_1_0/text"));
        }

        [Fact]
        public void StarsComeAtTheMilestonesDecorationsCostCoinsAndSharingPaysOnce()
        {
            using var session = OpenTile("0_0");
            Colour(session, Base00);
            // The four base blocks give the first star, and the coin balance then reads 500.
            Assert.Equal(("1", "500"), (session.Text(Stars), session.Text(Coins)));
            session.Click(Share);
            session.Click(Share);
            // Sharing twice pays 50 coins only once: 500 becomes 550.
            Assert.Equal("550", session.Text(Coins));

            Colour(session, "0 0_2_0");
            // The first decoration costs 10 and brings the second star: 550 minus 10 is 540.
            Assert.Equal(("2", "540"), (session.Text(Stars), session.Text(Coins)));
            Colour(session, "0 1_2_1", "1 1_2_0", "0 0_3_1");
            // Three more decorations at 10 each bring 540 down to 510 and give the third star once
            // every cell is coloured.
            Assert.Equal(("3", "510"), (session.Text(Stars), session.Text(Coins)));
            Assert.Equal(3, Model.CurrentLevelState.EarnedStars);

            session.Click(Back);
            session.Click("Game/UI/SettingsPopup/closeButton");
            session.Click("Game/TileManager/tilesContainer/Tile_0_0");
            // After reopening, the share button no longer shows a reward, and sharing again
            // changes neither stars nor coins.
            Assert.False(session.Shows("Game/UI/TileBuilder/ShareButton/rewardLabel"));
            session.Click(Share);
            Assert.Equal(("3", "510"), (session.Text(Stars), session.Text(Coins)));
        }

        /// <summary>
        /// Lets the test start an AtoBController directly through CreateAndAddController, outside
        /// any game screen.
        /// </summary>
        private class Flight : ControllerBase
        {
            public Flight(ControllerFactory factory) : base(factory)
            {
            }

            public Task<OperationResult<ControllerResultBase>> Fly(AtoBDataBase data) => CreateAndAddController<AtoBController>(data);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AtoBCallsBackPerItemAndOnceWhenAllAreDone(bool stoppedMidway)
        {
            using var session = new Session().ToLobby();
            var container = ProjectContext.Instance.Container;
            var configuration = container.Resolve<AtoBConfiguration>();
            var flight = new Flight(container.Resolve<ControllerFactory>());
            int arrived = 0, done = 0;
            // Four coin objects fly along a Bezier curve; arrived counts per-item callbacks and
            // done counts the all-items callback.
            var result = flight.Fly(new AtoBDataExtended
            {
                segment = new BezierSegment(Vector3.zero, Vector3.up, Vector3.one * 100, Vector3.one * 100),
                count = 4,
                movingObject = configuration.Prefabs.CoinMovingObject,
                motionData = configuration.MotionPreset.Data,
                onCompleteItem = () => arrived++,
                onCompleteAllItems = () => done++
            });
            // Stop is called before any frame runs, so the flight ends before a single item
            // arrives.
            if (stoppedMidway)
                flight.Stop();
            Assert.True(session.Game.RunUntil(() => result.IsCompleted, 5));
            session.Game.Run(1);

            // A full flight gives 4 arrivals, 1 completion and a completed result; a stopped one
            // gives 0 arrivals and still 1 completion, with a result that is not completed; either
            // way the container must be gone.
            Assert.Equal((stoppedMidway ? 0 : 4, 1, !stoppedMidway), (arrived, done, result.Result.IsCompleted));
            Assert.False(session.Shows("MovingObjectContainer(Clone)"));

            var canvas = new GameObject("canvas").AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;
            var point = new BesierPointInput { Point = new GameObject("point").transform, Canvas = canvas };
            point.Point.position = new Vector3(1, 2, 3);
            // With the same point as both ends on a world-space canvas, segment point A must keep
            // the point's world position.
            Assert.Equal(point.Point.position, AtoBUtiles.CalculateSegment(point, point, new GameObject("camera").AddComponent<Camera>(), 5).PointA.Point);
        }
    }
}
