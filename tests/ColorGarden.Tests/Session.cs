/*
 * Wraps one Player.Game for the tests: the constructor picks or creates a data folder, builds the
 * game and starts it, and the helpers find scene objects by slash path, read their TextMeshPro
 * text, wait for them and click them. Click waits for the path, runs frames before and after, and
 * asserts the game answered "clicked". Tests run one at a time because they share Console, the
 * Unity statics and the GameManager and GameLogic singletons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ColorGarden.Tests
{
    // One run of the game through the player's own setup, in a fresh data folder, driven by typed commands.
    public sealed class Session : IDisposable
    {
        public Session(bool development = false, string dataFolder = null, TimeSpan? sessionLifetime = null, string backendUrl = null)
        {
            // Passing an earlier session's dataFolder starts the game on that session's saved
            // data; otherwise each session gets a fresh temporary folder.
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("colorgarden").FullName;
            Game = new global::Player.Game(DataFolder, development, backendUrl, sessionLifetime);
            Game.Start();
        }

        public global::Player.Game Game { get; }

        public string DataFolder { get; }

        public string Do(string command) => Game.Execute(command);

        public bool Shows(string path) => Game.Find(path) != null;

        /// <summary>
        /// Null when the object is absent or has no TextMeshPro text, which lets tests assert that
        /// an element is missing.
        /// </summary>
        public string Text(string path) => Game.Find(path)?.GetComponent<TMPro.TextMeshProUGUI>()?.text;

        public void WaitFor(string path, float timeout = 10)
            => Assert.True(Game.RunUntil(() => Shows(path), timeout), "never showed " + path + "\n" + Game.Tree());

        public void Click(string path)
        {
            WaitFor(path);
            // 0.2 seconds run before the click and 0.5 after, so the target has frames to settle
            // and the effects of the click have frames to appear.
            Game.Run(0.2f);
            Assert.StartsWith("clicked", Do("click " + path));
            Game.Run(0.5f);
        }

        public void OpenTile(string tile)
        {
            Click("Game/TileManager/tilesContainer/" + tile);
            // Confirms the spend popup; on a tile already bought or with too few packs the tests
            // use this too, relying on the submit button being shown.
            Click("Game/Popups/SpentEnergyForColorTile/submitButton");
        }

        public Session ToLobby()
        {
            Click("Loader/TermsPopup/agreeButton");
            WaitFor("Game/UI/TopPanel/Coins/coinsText");
            Game.Run(1);
            return this;
        }

        /// <summary>
        /// Captures everything written to the console by action; the previous writer is restored in
        /// finally even if action throws.
        /// </summary>
        public static string Output(Action action)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        public void Dispose() => Game.Dispose();
    }
}
