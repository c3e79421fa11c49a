/*
 * Drives a TCP connection and an optional UDP channel from Unity's frame loop, and routes decoded
 * messages to listener components by reflection. Connect stores host and ports and resolves the
 * host, directly when it is an IP literal and otherwise through asynchronous DNS. The TCP client
 * is then built, and the UDP client is added once TCP reports a connect or reconnect, or at once
 * when no TCP port was given. Results from other threads reach the frame loop through flags polled
 * in Update and through each client's Run. A public method of T with one parameter is invoked when
 * a message of exactly that parameter type arrives.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using LightNet;

namespace LightNet
{
	public class LightNetManager<T> : MonoBehaviour where T : LightNetBehaviour
	{
		public int							NetBufferSize			        = 8192;
		public int							MaxTcpPacketSize		        = 131072;
		public int							MaxUdpPacketSize		        = 4096;
		private LightTcpClient				m_TcpClient						= null;
		private LightUdpClient				m_UdpClient						= null;
		private List<T>						m_Listeners						= new List<T>();
		private Dictionary<Type, MethodInfo>m_MessageType2Callback			= new Dictionary<Type, MethodInfo>();
		private IPAddress					m_IP							= null;
		private string						m_Host							= null;
		private int							m_Port							= 0;
		private int							m_PortUdp						= 0;
		private bool						m_EnableStatFlow				= false;
		private bool						m_DNSResolved					= false;
		private bool						m_DNSFailed						= false;
		private bool						m_EnableUdpSend					= false;
		private object[]					m_CachedParams					= new object[1];
        public	int							UnkownMsgFromServerCount		{ get { return m_UnkownMsgFormServerCount; } }
		public	int							UnkownMsgCount					{ get { return m_UnkownMsgCount; } }
        public	int							UDPLastPacketErrorState			{ get { return m_UdpClient == null ? -1 : m_UdpClient.LastErrorState; } }
        public	long						TCPLastReconnectPassingMS		{ get { return m_TcpClient == null ? -1 : m_TcpClient.LastReconnectPassingMS; } }
		public	long						TCPLastReconnectedPassingMS		{ get { return m_TcpClient == null ? -1 : m_TcpClient.LastReconnectedPassingMS; } }
		private int							m_UnkownMsgFormServerCount		= 0;
		private int							m_UnkownMsgCount				= 0;
        public void							AddListener				(T listener) { m_Listeners.Add(listener); }

		protected void Awake()
		{
			Type type = typeof(T);
			// Only public instance methods declared on T itself with exactly one parameter become
			// handlers, keyed by that parameter's type; two such methods with the same parameter
			// type make Add throw.
			MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			foreach (MethodInfo method in methods)
			{
				var parameters = method.GetParameters();
				if (parameters.Length == 1)
				{
					m_MessageType2Callback.Add(parameters[0].ParameterType, method);
				}
			}
		}

		private void OnDestroy()
		{
			Disconnect();
		}

		protected void Update()
		{
			// The DNS callback sets these flags on another thread; acting on them here keeps
			// client creation and listener calls on the frame loop.
			if (m_DNSResolved)
			{
				OnDNSResolved();
				m_DNSResolved = false;
			}
			if (m_DNSFailed)
			{
				m_DNSFailed = false;
				Debugger.LogWarning("Resolving Dns failed " + m_Host, null);
				OnDisconnected();
			}
			// Each client's Run pumps its pending work on this thread, including the TCP client's
			// queued connection events.
			if (m_TcpClient != null)
			{
				m_TcpClient.Run();
			}
			if (m_UdpClient != null)
			{
				m_UdpClient.Run();
			}
		}

		private int GetSendRate(LightClient client)
		{
			return client != null ? client.SendRate : 0;
		}

		private int GetRecvRate(LightClient client)
		{
			return client != null ? client.RecvRate : 0;
		}

		private int GetSendTotal(LightClient client)
		{
			return client != null ? client.SendTotal : 0;
		}

		private int GetRecvTotal(LightClient client)
		{
			return client != null ? client.RecvTotal : 0;
		}

		private string GetStateFlow(LightClient client)
		{
			return client != null ? client.StatFlow : string.Empty;
		}

		private void SetStateFlow(LightClient client, bool v)
		{
			if (client != null)
			{
				client.EnableStatFlow = v;
			}
		}

		public int SendRate
		{
			get
			{
				return GetSendRate(m_TcpClient) + GetSendRate(m_UdpClient);
			}
		}

		public int SendTotal
		{
			get
			{
				return GetSendTotal(m_TcpClient) + GetSendTotal(m_UdpClient);
			}
		}

		public int RecvRate
		{
			get
			{
				return GetRecvRate(m_TcpClient) + GetRecvRate(m_UdpClient);
			}
		}

		public int RecvTotal
		{
			get
			{
				return GetRecvTotal(m_TcpClient) + GetRecvTotal(m_UdpClient);
			}
		}

		public string StatFlow
		{
			get
			{
				return string.Format("=====TCP=====\n{0}=====UDP=====\n{1}", GetStateFlow(m_TcpClient), GetStateFlow(m_UdpClient));
			}
		}

		public bool EnableStatFlow
		{
			get
			{
				return m_EnableStatFlow;
			}
			set
			{
				SetStateFlow(m_TcpClient, value);
				SetStateFlow(m_UdpClient, value);
				m_EnableStatFlow = value;
			}
		}

		public bool IsConnected
		{
			get
			{
				return m_TcpClient != null ? m_TcpClient.IsConnected : false;
			}
		}

		public string Host
		{
			get
			{
				return m_Host;
			}
		}

		public int Port
		{
			get
			{
				return m_Port;
			}
		}

		public int PortUdp
		{
			get
			{
				return m_PortUdp;
			}
		}

		public long TCPConnectingPassingMS
		{
			get
			{
				if (m_TcpClient != null)
				{
					return m_TcpClient.ConnectingPassingMS;
				}
				return -1;
			}
		}

		public long UDPConnectingPassingMS
		{
			get
			{
				if (m_UdpClient != null)
				{
					return m_UdpClient.ConnectingPassingMS;
				}
				return -1;
			}
		}

		public long UDPReceivePacketPassingMS
		{
			get
			{
				return m_UdpClient == null ? -1 : m_UdpClient.ReceivePacketPassingMS;
			}
		}

		public void TriggerReConnect()
		{
			if (m_TcpClient != null)
			{
				m_TcpClient.TriggerReConnect();
			}
		}

		public void Connect(string ip, int portTcp, int portUdp = 0)
		{
			m_Host = ip;
			m_Port = portTcp;
			m_PortUdp = portUdp;
			// An IP literal skips DNS and connects at once; otherwise Update finishes the job once
			// the callback sets a flag.
			if (IPAddress.TryParse(ip, out m_IP))
			{
				OnDNSResolved();
            }
			else 
			{
				Dns.BeginGetHostEntry(m_Host, OnGetHostEntryCallback, null);
				if (Debugger.IsNormalLevel)
				{
					Debugger.Log("Resolving Dns " + m_Host, null);
				}
            }
		}

		private void OnGetHostEntryCallback(IAsyncResult ar)
		{
			try
			{
				// Only the first resolved address is used; an empty list throws and is reported as
				// a DNS failure.
				m_IP = Dns.EndGetHostEntry(ar).AddressList[0];
				m_DNSResolved = true;
			}
			catch (Exception)
			{
				m_DNSFailed = true;
			}
		}

		private void OnDNSResolved()
		{
			try
			{
				if (m_TcpClient != null)
				{
					// The old client is closed without its OnClosed callback, so listeners see no
					// disconnect when a connection is replaced.
					m_TcpClient.Close(false);
				}
				// A TCP port of 0 means UDP only: the UDP client is made here instead of after a
				// TCP connect.
				if (m_Port != 0)
				{
					m_TcpClient = new LightTcpClient();
					m_TcpClient.OnConnected = OnConnected;
					m_TcpClient.OnClosed = OnDisconnected;
					m_TcpClient.OnReConnected = OnReConnected;
					m_TcpClient.OnDecodePacket = OnDecodePacket;
					m_TcpClient.OnReceiveMessage = OnReceiveMessage;
					m_TcpClient.Initialize(NetBufferSize, MaxTcpPacketSize);
					m_TcpClient.Connect(m_IP, m_Port);
					if (Debugger.IsNormalLevel)
					{
						Debugger.Log("Connecting to " + m_IP + ":" + m_Port, null);
					}
                }
				else
				{
					CreateUdpClient();
				}
			}
			catch (Exception ex)
			{
				Debugger.LogWarning(ex.Message, null);
				OnDisconnected();
			}
		}


		private void CreateUdpClient()
		{
			// Needs both a UDP port and a resolved address, so the zero port left by DisconnectUdp
			// also stops later connects and reconnects from recreating UDP.
			if(m_PortUdp != 0 && m_IP != null)
			{
				if(m_UdpClient != null)
				{
					m_UdpClient.Close();
				}
				m_UdpClient = new LightUdpClient();
				m_UdpClient.Initialize(NetBufferSize, MaxUdpPacketSize);
				m_UdpClient.OnDecodePacket = OnDecodePacket;
				m_UdpClient.OnReceiveMessage = OnReceiveMessage;
				m_UdpClient.Connect(m_IP, m_PortUdp);
				// Every new UDP client turns UDP sending back on, overriding an earlier
				// EnableUdpSend = false.
				m_EnableUdpSend = true;
			}
		}

		public void Disconnect()
		{
			if (m_TcpClient != null)
			{
				// Close(true) fires OnClosed, so listeners get OnDisconnected for an explicit
				// disconnect too; the UDP client has no such callback.
				m_TcpClient.Close(true);
				m_TcpClient = null;
			}
			if (m_UdpClient != null)
			{
				m_UdpClient.Close();
				m_UdpClient = null;
			}
		}

		public void DisconnectUdp()
		{
			if (m_UdpClient != null)
			{
				m_UdpClient.Close();
				m_UdpClient = null;
			}
			m_PortUdp = 0;
		}

		public void Send<M>(M msg) where M : CmdOrRpc
		{
			// A UdpCmdOrRpc message goes over UDP only while sending is enabled and a UDP client
			// exists; otherwise it goes over TCP like every other message. With no matching client
			// the message is dropped silently.
			if(EnableUdpSend && msg is UdpCmdOrRpc)
			{
				SendUdp(msg);
			}
			else
			{
				SendTcp(msg);
			}
		}

		private void SendTcp<M>(M msg) where M : CmdOrRpc
		{
			if (m_TcpClient != null)
			{
				BinaryPacket binaryPacket = LightMessageEncoder.PackMessage(msg);
				m_TcpClient.Send(binaryPacket);
			}
		}

		private void SendUdp<M>(M msg) where M : CmdOrRpc
		{
			if (m_UdpClient != null)
			{
				BinaryPacket binaryPacket = LightMessageEncoder.PackMessage(msg);
				m_UdpClient.Send(binaryPacket);
			}
		}

		public void SendRawUdp(byte[] data)
		{
			if (m_UdpClient != null)
			{
				m_UdpClient.SendRaw(data);
			}
		}

		public void SendRawTcp(byte[] data)
		{
			if (m_TcpClient != null)
			{
				m_TcpClient.SendRaw(data);
			}
		}

		public bool EnableUdpSend
		{
			get
			{
				// The getter also requires a live UDP client, so it can read false right after
				// being set to true.
				return m_EnableUdpSend && m_UdpClient != null;
			}
			set
			{
				m_EnableUdpSend = value;
			}
		}

		private void ValidateListeners()
		{
			// The constraint makes == use Unity's null check, so destroyed listener components are
			// removed here; the index advances only when nothing was removed.
			for(int i = 0; i < m_Listeners.Count;)
			{
				T listener = m_Listeners[i];
				if(listener == null)
				{
					m_Listeners.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
		}

		private void OnConnected()
		{
			m_UnkownMsgFormServerCount = m_UnkownMsgCount = 0;
			CreateUdpClient();
			ValidateListeners();
			for (int i = 0; i < m_Listeners.Count; i++)
			{
				m_Listeners[i].OnConnected();
			}
		}

		private void OnDisconnected()
		{
			ValidateListeners();
			for (int i = 0; i < m_Listeners.Count; i++)
			{
				m_Listeners[i].OnDisconnected();
			}
		}

		private void OnSystemError(int err)
		{
			ValidateListeners();
			for (int i = 0; i < m_Listeners.Count; i++)
			{
				m_Listeners[i].OnSystemError(err);
			}
		}

		private void OnReConnected()
		{
			Debugger.Log("ReConnected", null);
			m_UnkownMsgFormServerCount = m_UnkownMsgCount = 0;
			CreateUdpClient();
			ValidateListeners();
			for (int i = 0; i < m_Listeners.Count; i++)
			{
				m_Listeners[i].OnReConnected();
			}
		}

		private bool OnDecodePacket(BinaryPacket packet, List<object> msgList)
		{
			object msg = LightMessageDecoder.UnPackMessage(packet);
			// Locking msgList serialises these edits with any other code that locks the same list.
			lock (msgList)
			{
                if (msg != null)
                {
                    Type type = msg.GetType();
                    // For a discardable type only the newest pending message is kept: with [A1,
                    // B1] queued and A2 arriving, the list becomes [A2, B1] and false is returned.
                    bool isDiscardable = LightMessageRegister.MessageDiscardable[type];
                    if(isDiscardable)
                    {
                        for (int i = 0; i < msgList.Count; ++i)
                        {
                            var cache = msgList[i];
                            if (cache != null && cache.GetType() == type)
                            {
                                msgList[i] = msg;
                                return false;
                            }
                        }
                    }
					msgList.Add(msg);
					return true;
                }
				else
				{
					// An undecodable packet is still queued as null so OnReceiveMessage can count
					// it as unknown from the server.
					msgList.Add(null);
					return false;
				}
			}
		}

		protected void OnReceiveMessage(object msg)
		{
			ValidateListeners();
			if(msg == null)
			{
				m_UnkownMsgFormServerCount++;
				return;
			}
			Type type = msg.GetType();
			// Dispatch needs an exact type match; a subclass of a handled parameter type is
			// counted as unknown.
			if (!m_MessageType2Callback.ContainsKey(type))
			{
				m_UnkownMsgCount++;
				return;
			}
			MethodInfo mi = m_MessageType2Callback[type];
			// The single reused parameter array is overwritten by the next message, so handlers
			// must not keep it.
			m_CachedParams[0] = msg;
			for (int i = 0; i < m_Listeners.Count; ++i)
			{
				T listener = m_Listeners[i];
				// An exception from a handler comes out of Invoke as TargetInvocationException and
				// stops the loop for the remaining listeners.
				mi.Invoke(listener, m_CachedParams); 
			}
		}
	}
}
