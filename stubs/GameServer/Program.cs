// Stand-in for the game's servers, run alone: dotnet run --project stubs/GameServer -- --port N [--data DIR]
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 0;
			string data = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[++i]);
				}
				else if (args[i] == "--data")
				{
					data = args[++i];
				}
			}
			Console.WriteLine(Server.Start(port, data));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
