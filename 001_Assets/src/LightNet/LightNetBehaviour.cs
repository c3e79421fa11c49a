/*
 * Base component with empty hooks that a network manager calls on connect, disconnect, reconnect
 * and system error.
 */
using UnityEngine;

namespace LightNet
{
	public class LightNetBehaviour : MonoBehaviour
	{
		public LightNetBehaviour() {}

		public virtual void OnConnected() { }

		public virtual void OnDisconnected() { }

		public virtual void OnReConnected() { }

		public virtual void OnSystemError(int code) { }
	}
}
