// Stands in for Unity's player: runs the game's [RuntimeInitializeOnLoadMethod]s, creates the entry scene's objects
// (the game's Loading) and runs the frame loop until Ctrl+C (or --frames N). Starts the game-server stand-in on
// 127.0.0.1 unless BRIMEDOR_SERVER_URL names one already running. `--build-rules` writes the rule tables instead.
using System;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (Array.IndexOf(args, "--build-rules") >= 0)
			{
				return RuleTableBuilder.Build();
			}

			GameServerHost server = null;
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("BRIMEDOR_SERVER_URL")))
			{
				server = new GameServerHost(args);
				var url = server.Start(int.Parse(GameServerHost.Setting(args, "--port", "BRIMEDOR_SERVER_PORT") ?? "0"));
				Environment.SetEnvironmentVariable("BRIMEDOR_SERVER_URL", url);
				Debug.Log("Game server stand-in listening on " + url);
			}

			var stop = new CancellationTokenSource();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Cancel(); };
			var frames = GameServerHost.Setting(args, "--frames", "BRIMEDOR_FRAMES");

			StartEntryScene();
			if (frames != null)
			{
				EngineLoop.RunUntil(() => stop.IsCancellationRequested || EngineLoop.QuitRequested, int.Parse(frames));
			}
			else
			{
				EngineLoop.Run(stop.Token);
			}

			if (server != null)
			{
				server.Stop();
			}
			return 0;
		}

		/// <summary>
		/// What Unity's player does before the first frame: the load methods, then the entry scene's objects
		/// (Loading and the services with their settings: Assets/Resources/Scenes/EntryScene.prefab.json).
		/// </summary>
		public static void StartEntryScene()
		{
			EngineLoop.RunInitializeOnLoadMethods(typeof(Loading).Assembly);
			Object.Instantiate(Resources.Load<GameObject>("Scenes/EntryScene"));
		}
	}
}
