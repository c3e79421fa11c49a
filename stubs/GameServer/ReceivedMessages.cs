// Stand-in for the game server's request log: the request classes and their JSON as the HTTP part took them,
// so that a report the client sends (ReportEvent, UploadClientAndDeviceInfo) can be seen to have arrived, and
// the relay chat's channel registrations as the LightNet part took them (channel and role).
using System.Collections.Concurrent;

namespace GameServer
{
	public static class ReceivedMessages
	{
		public static readonly ConcurrentQueue<string> All = new ConcurrentQueue<string>();

		public static void Add(string requestClass, string msg)
		{
			All.Enqueue(requestClass + " " + msg);
		}
	}
}
