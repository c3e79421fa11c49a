/*
 * Frames messages for a TCP stream and runs the socket with asynchronous connect and read, plus
 * automatic reconnection. Each outgoing packet gets a 10-byte header of protocol ID, total length
 * and a CRC seeded by a per-connection send counter. Incoming bytes are gathered in a cyclic
 * buffer and cut into packets by the same header. Connect, reconnect and close results from socket
 * callbacks are queued and only raised when Run is called, and a failed send or read sets a flag
 * that Run turns into a reconnect attempt at most once per second.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace LightNet
{
	/*
	* 网络优化工作组修改:
	* 1,客户端数据包，增加序列号，防止了黑客使用压测工具进行封包
	* 2,断线重连.为微信做准备
	*/
	public class LightTcpClient : LightClient
	{
		const int LENGTH_PACK_HEADER = 10;

#region 编码解码工具
		private byte[] headerPack;
#endregion
		private enum EventType : int
		{
			OnConnected,
			OnClose,
			OnReConnected
		}

		private TcpClient					m_Client				= null;
		private byte[]						m_ReadBuffer			= null;
		private Queue<EventType>			m_Events				= new Queue<EventType>();
		private IPAddress					m_IP					= null;
		private int							m_Port					= 0;
		private bool						m_Closed				= false;
		private long						lastTryReconnectTick	= 0;
		/// <summary>
		/// Stays -2 until the first successful reconnect; LastReconnectedPassingMS returns it
		/// unchanged until then.
		/// </summary>
		private long						lastReconnectedTime		= -2;
		private bool						reconnecting			= false;
		private bool						needReConnect			= false;
		/// <summary>
		/// Wraps from 255 to 0; it is reset to 0 on Initialize and on every reconnect attempt.
		/// </summary>
		private byte						sendMsgIndex			= 0;
		public Delegates.VoidCallback	OnConnected = null;
		public Delegates.VoidCallback	OnClosed = null;
		public Delegates.VoidCallback	OnReConnected = null;

		public LightTcpClient()
		{
		}

		public override void Initialize(int bufferSize, int _maxDataLength)
		{
			m_ReadBuffer	= new byte[bufferSize];
			headerPack		= new byte[LENGTH_PACK_HEADER];
			sendMsgIndex = 0;
			base.Initialize(bufferSize, _maxDataLength);
		}

		private TcpClient CreateClient(AddressFamily addressFamily)
		{
			return new TcpClient(addressFamily)
			{
				NoDelay = true,
				LingerState = new LingerOption(true, 1),
				ReceiveBufferSize = m_ReadBuffer.Length,
				SendBufferSize = m_ReadBuffer.Length
			};
		}

		private BinaryWriterCache.Writer CreateBuffer(BinaryPacket packet)
		{
			byte[] data = packet.data;
			//整个数据包的总字节数
			int packageLength = packet.Length + LENGTH_PACK_HEADER;
			BinaryWriterCache.Writer cache = BinaryWriterCache.Acquire(packageLength);
			cache.writer.Write(packet.protocalID);
			cache.writer.Write(packageLength);
			// The CRC uses the index before the increment below, so the first packet after a reset
			// is seeded with 0.
			uint crc = CRC.crc32(data, packet.Length, true, sendMsgIndex);
			cache.writer.Write(crc);
			sendMsgIndex++;
			cache.writer.Write(data, 0, packet.Length);
			return cache;
		}

		protected void AssemblePacket(byte[] buffer, int length)
		{
			m_CycleReadBuffer.WriteBytes(buffer, length);
			while (true)
			{
				if (m_CycleReadBuffer.GetBufferLength() < LENGTH_PACK_HEADER)
				{//先检查缓冲的容量，够不够header的
					break;
				}
				m_CycleReadBuffer.AccessBytes(headerPack, LENGTH_PACK_HEADER);
				// Bytes 0–1 hold the protocol ID and bytes 2–5 the total length including the
				// header; the last four are skipped along with the header.
				int dataLen = BitConverter.ToInt32(headerPack, 2) - LENGTH_PACK_HEADER;
				// A length outside 0..maxDataLength cannot be used to find the next packet
				// boundary, so all buffered bytes are dropped.
				if (dataLen < 0 || dataLen > maxDataLength)
				{
					LogUtility.LogWarning(string.Format("Reset buffer, dataLen {0} invalid", dataLen));
					m_CycleReadBuffer.ResetBuffer();
					break;
				}
				// A partial packet stays buffered until a later read completes it.
				if (m_CycleReadBuffer.GetBufferLength() < LENGTH_PACK_HEADER + dataLen)
				{//再检查缓冲的容量，够不够数据包的
					break;
				}
				// The same cached packet object is overwritten on each pass of this loop.
				var packet = m_PacketCache;
				packet.protocalID = BitConverter.ToUInt16(headerPack, 0);
				m_CycleReadBuffer.SkipBytes(LENGTH_PACK_HEADER);
				packet.Length = dataLen;
				m_CycleReadBuffer.ReadBytes(packet.data, dataLen);
				PushMessage(packet);
			}
			m_CycleReadBuffer.CompactBuffer();
		}

		public void Close(bool invokeOnClosed = true)
		{
			CloseInternal();
			if (invokeOnClosed && OnClosed != null)
			{
				OnClosed();
			}
			// Clearing the address makes TryReConnect return early, so a closed client never
			// reconnects on its own.
			m_IP = null;
			m_Port = 0;
			reconnecting = false;
			needReConnect = false;
			m_LastClosingMS = NowInMillisecond;
		}

		private void CloseInternal()
		{
			if (m_Client != null)
			{
				m_Client.Close();
				m_Client = null;
				m_Closed = true;
			}
		}

		public override void Run()
		{
			// Reconnection runs first, then the base Run, then queued socket events are raised on
			// the calling thread; a queued OnClose ends in Close(true) and OnClosed.
			TryReConnect();
			base.Run();
#region
			lock (m_Events)
			{
				while (m_Events.Count > 0)
				{
					InvokeEvent(m_Events.Dequeue());
				}
			}
#endregion
		}

		public bool IsConnected
		{
			get
			{
				return m_Client != null && m_Client.Connected;
			}
		}

		public void TriggerReConnect()
		{
			if (!reconnecting)
			{
				needReConnect = true;
			}
		}

		/// <summary>
		/// Adopts an already connected socket without queuing OnConnected; m_IP is left unchanged,
		/// so without an earlier Connect, TryReConnect will not reconnect it.
		/// </summary>
		public void SetExternalClient(TcpClient client)
		{
			client.NoDelay = true;
			client.ReceiveBufferSize = m_ReadBuffer.Length;
			client.SendBufferSize = m_ReadBuffer.Length;
			m_Client = client;
			m_Closed = false;
			LogEndPoint();
			ReceiveAsync(m_Client);
		}

		public override void Connect(IPAddress ip, int port)
		{
			m_IP = ip;
			m_Port = port;
			m_Client = CreateClient(ip.AddressFamily);
			m_Client.BeginConnect(ip, port, ConnectCallback, m_Client);
			m_LastConnectingMS = NowInMillisecond;
		}

		private void ConnectCallback(IAsyncResult ar)
		{
			try
			{
				TcpClient client = ar.AsyncState as TcpClient;
				client.EndConnect(ar);
				m_Closed = false;
				LogEndPoint();
				PushEvent(EventType.OnConnected);
				ReceiveAsync(client);
			}
			catch (Exception ex)
			{
				LogException(ex);
				PushEvent(EventType.OnClose);
			}
		}

		private void LogEndPoint()
		{
			LogUtility.Log("=========================TCP Local===================\n" + m_Client.Client.LocalEndPoint);
			LogUtility.Log("=========================TCP Remote===================\n" + m_Client.Client.RemoteEndPoint);
		}

		private void TryReConnect()
		{
			lock (this)
			{
				// Goes on only when a failure asked for it, no attempt is in flight, an address is
				// known and at least 1000 ms have passed since the last try.
				if (!needReConnect || reconnecting)
				{
					return;
				}
				if (m_IP == null)
				{
					return;
				}
				if (NowInMillisecond - lastTryReconnectTick < 1000)
				{
					return;
				}
				lastTryReconnectTick = NowInMillisecond;
				reconnecting = true;
				// The send counter and receive buffer restart with the new socket, so partial data
				// from the old stream is not parsed as new packets.
				sendMsgIndex = 0;
				ResetBuffer();
				CloseInternal();
				m_Client = CreateClient(m_IP.AddressFamily);
				m_Client.BeginConnect(m_IP, m_Port, ReConnectCallback, m_Client);
				LogUtility.LogWarning("TryReConnecting");
			}
		}

		public long LastReconnectPassingMS
		{
			get
			{
				if(lastTryReconnectTick == 0)
				{
					return -2;
				}
				return NowInMillisecond - lastTryReconnectTick;
			}
		}

		public long LastReconnectedPassingMS
		{
			get
			{
				if(lastReconnectedTime < 0)
				{
					return lastReconnectedTime;
				}
				return NowInMillisecond - lastReconnectedTime;
			}
		}

		private void ReConnectCallback(IAsyncResult ar)
		{
			lock (this)
			{
				try
				{
					var client = ar.AsyncState as TcpClient;
					client.EndConnect(ar);
					m_Closed = false;
					LogEndPoint();
					PushEvent(EventType.OnReConnected);
					reconnecting = false;
					needReConnect = false;
					ReceiveAsync(client);
					lastReconnectedTime = NowInMillisecond;
				}
				catch (Exception ex)
				{
					LogException(ex);
					reconnecting = false;
					// A failed attempt leaves needReConnect set, so the next Run after the 1000 ms
					// gap tries again.
					needReConnect = true;
				}
			}
		}

		public override void Send(BinaryPacket packet)
		{
			BinaryWriterCache.Writer cache = null;
			try
			{
				// While a reconnect is pending the packet is dropped rather than written to a dead
				// stream.
				if (!needReConnect)
				{
					cache = CreateBuffer(packet);
					m_Client.GetStream().Write(cache.data, 0, cache.Length);
					AddSendCounter(cache.Length);
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				needReConnect = true;
			}
			BinaryWriterCache.Release(cache);
		}

		public override void SendRaw(byte[] buffer)
		{
			try
			{
				if (!needReConnect)
				{
					m_Client.GetStream().Write(buffer, 0, buffer.Length);
					AddSendCounter(buffer.Length);
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				needReConnect = true;
			}
		}

		private void ReceiveAsync(TcpClient client)
		{
			try
			{
				if (!needReConnect)
				{
					client.GetStream().BeginRead(m_ReadBuffer, 0, m_ReadBuffer.Length, ReceiveCallback, client);
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				needReConnect = true;
			}
		}

		private void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				// Reads completing after CloseInternal are ignored.
				if (!m_Closed)
				{
					TcpClient client = ar.AsyncState as TcpClient;
					int length = client.GetStream().EndRead(ar);
					if (length > 0)
					{
						// The data is assembled before the next read starts, because that read
						// writes into the same m_ReadBuffer.
						AssemblePacket(m_ReadBuffer, length);
						ReceiveAsync(client);
						AddRecvCounter(length);
					}
					else
					{
						// A zero-length read means the peer closed the stream; it becomes
						// Close(true) on the next Run.
						PushEvent(EventType.OnClose);
					}
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				needReConnect = true;
			}
		}

		private void PushEvent(EventType type)
		{
			lock (m_Events)
			{
				m_Events.Enqueue(type);
			}
		}

		private void InvokeEvent(EventType type)
		{
			switch (type)
			{
				case EventType.OnConnected:
					if (OnConnected != null)
					{
						OnConnected();
					}
					break;
				case EventType.OnReConnected:
					if (OnReConnected != null)
					{
						OnReConnected();
					}
					break;
				case EventType.OnClose:
					Close(true);
					break;
			}
		}
	}
}
