// The player's console entry point: `dotnet run --project stubs/Player [--development]`; commands come on standard input.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using var game = new Game(Application.persistentDataPath, args.Contains("--development"),
                Environment.GetEnvironmentVariable("COLORGARDEN_BACKEND_URL")) { RealTime = true };
            Console.WriteLine("Backend: " + game.BackendUrl);

            var commands = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    commands.Enqueue(line);
                // Closed standard input counts as quit, so piped command scripts end the player.
                commands.Enqueue("quit");
            }) { IsBackground = true }.Start();

            game.Start();
            while (!game.QuitRequested)
            {
                PlayerLoop.RunRealtimeUntil(() => !commands.IsEmpty);
                if (commands.TryDequeue(out var command))
                {
                    var output = game.Execute(command);
                    if (output.Length > 0)
                        Console.WriteLine(output);
                    PlayerLoop.RunRealtime(PlayerLoop.RealtimeFrame);
                }
            }
        }
    }
}
