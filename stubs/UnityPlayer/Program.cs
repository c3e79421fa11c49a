// The start: what the Unity player does for the game, no more. Starts the game server stand-in (or takes
// --server URL), registers the scenes, loads the first one and runs the frame loop, reading the player's
// touches and looks as commands on standard input (or from --script FILE); Debug.Log lines go to standard output.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
	public static class Program
	{
		const int FramesPerSecond = 30;

		public static void Main(string[] args)
		{
			string server = null, script = null, data = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--server") server = args[++i];
				else if (args[i] == "--script") script = args[++i];
				else if (args[i] == "--data") data = args[++i];
			}
			// The stand-in's answers the player's own boot needs (the player's info, the guide flags) unless --data names others.
			// It also hosts the asset bundles' update list, whatever game server --server names.
			Scenes.UpdateURL = GameServer.Server.Start(0, data ?? Path.Combine(AppContext.BaseDirectory, "Data"));
			if (server == null) server = Scenes.UpdateURL;
			Console.WriteLine("Game server: " + server);

			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(delegate ()
			{
				TextReader input = script != null ? new StreamReader(script) : Console.In;
				string line;
				while ((line = input.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			Scenes.Register(server);
			PlayerLoopHost.LoadScene(Scenes.Intro);
			float resumeAt = 0f;
			PlayerLoopHost.RunUntilQuit(FramesPerSecond, delegate
			{
				string line;
				while (Time.unscaledTime >= resumeAt && lines.TryTake(out line))
				{
					float seconds = Commands.Run(line);
					if (seconds > 0f) resumeAt = Time.unscaledTime + seconds;
				}
				if (lines.IsCompleted && Time.unscaledTime >= resumeAt) Application.Quit();
			});
			GameServer.Server.Stop();
		}
	}
}
