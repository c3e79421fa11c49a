/*
 * Sends and receives framed packets over a connected UdpClient. Each outgoing packet gets a
 * 10-byte header from CreateBuffer: protocol id, total length and a running send index. Incoming
 * datagrams are appended to the inherited cycle read buffer on the receive callback thread.
 * AssemblePacket then peels off each complete frame and hands it to PushMessage. Socket errors on
 * send or receive set needReConnect only when UdpOnly is true; Run, called by the owner each
 * frame, then lets TryReConnect rebuild the socket from the address saved by Connect, at most once
 * per second.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;

namespace LightNet
{
    public class LightUdpClient : LightClient
    {
        /// <summary>
        /// Header layout shared by CreateBuffer and AssemblePacket: protocol id at offset 0 (read
        /// back as UInt16), total frame length including the header as Int32 at offset 2, and
        /// message index as UInt32 at offset 6; 2 + 4 + 4 = 10.
        /// </summary>
        private const int LENGTH_PACK_HEADER = 10;

        /// <summary>
        /// Scratch copy of the next header, peeked from the read buffer without consuming it.
        /// </summary>
        private byte[] headerPack;
        /// <summary>
        /// Index stamped on the next outgoing frame; it goes up by one per frame and is reset to 0
        /// on reconnect.
        /// </summary>
        private uint sendMsgIndex;
        /// <summary>
        /// Index of the last accepted incoming frame, used to drop older frames when UdpOnly is
        /// false.
        /// </summary>
        private uint recvMsgIndex;

        /// <summary>
        /// Set by Close so that a receive callback still pending on the closed socket does nothing.
        /// </summary>
        private bool m_Closed;
        private UdpClient m_Client;
        /// <summary>
        /// Set from the connected socket in Connect, then overwritten by EndReceive with the sender
        /// of each datagram.
        /// </summary>
        private IPEndPoint m_RemoteEndPoint;
        private bool m_UdpOnly;

        #region UDP reconnect
        /// <summary>
        /// Saved by Connect so TryReConnect can rebuild the socket; TryReConnect does nothing while
        /// it is null.
        /// </summary>
        private IPAddress m_IP;
        private int m_Port;
        /// <summary>
        /// Time of the last reconnect attempt in NowInMillisecond units, used to allow one attempt
        /// per 1000.
        /// </summary>
        private long lastTryReconnectTick;
        private bool needReConnect;
        #endregion

        public LightUdpClient()
        {
        }

        /// <summary>
        /// Must run before Connect: allocates the header scratch buffer and zeroes both indices
        /// before the base sets up buffers sized by the arguments.
        /// </summary>
        public override void Initialize(int bufferSize, int _maxDataLength)
        {
            headerPack = new byte[LENGTH_PACK_HEADER];
            sendMsgIndex = 0;
            recvMsgIndex = 0;
            base.Initialize(bufferSize, _maxDataLength);
        }

        /// <summary>
        /// 关闭Socket
        /// </summary>
        public void Close()
        {
            // Does nothing if already closed; otherwise disposes the socket, clears the reference
            // and records the closing time.
            if (m_Client != null)
            {
                m_Client.Close();
                m_Client = null;
                m_Closed = true;
                m_LastClosingMS = NowInMillisecond;
            }
        }

        /// <summary> 
        /// 创建发送缓冲区
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        private BinaryWriterCache.Writer CreateBuffer(BinaryPacket packet)
        {
            byte[] msgBody = packet.data;
            // The length written into the header counts the header too: a 20-byte body gives
            // bufLen 30, and the reader subtracts 10 to get 20 back.
            int bufLen = packet.Length + LENGTH_PACK_HEADER;

            BinaryWriterCache.Writer cache = BinaryWriterCache.Acquire(bufLen);
            cache.writer.Write(packet.protocalID);
            cache.writer.Write(bufLen);
            cache.writer.Write(sendMsgIndex);
            // The index goes up once per frame built, even if the send that follows fails.
            ++sendMsgIndex;
            cache.writer.Write(msgBody, 0, packet.Length);

            return cache;
        }

        /// <summary>
        /// 收集处理接收到的数据包
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        protected void AssemblePacket(byte[] buffer, int length)
        {
            // Bytes are buffered first because one datagram may hold part of a frame or several
            // frames; the loop consumes every whole frame present.
            m_CycleReadBuffer.WriteBytes(buffer, length);
            // Only a non-empty datagram refreshes the last-receive time.
            if (length > 0)
            {
                m_LastReceivePacketMS = NowInMillisecond;
            }
            while (true)
            {
                if (m_CycleReadBuffer.GetBufferLength() < LENGTH_PACK_HEADER)
                {
                    break;  // 包长度小于包头，则继续接收
                }

                // Peeks the header without consuming it, so an incomplete frame stays buffered for
                // the next call.
                m_CycleReadBuffer.AccessBytes(headerPack, LENGTH_PACK_HEADER);
                int dataLen = BitConverter.ToInt32(headerPack, 2) - LENGTH_PACK_HEADER;
                // A length below the header size or a body above maxDataLength drops every
                // buffered byte and records error state 1.
                if (dataLen < 0 || dataLen > maxDataLength)
                {
                    LogUtility.LogWarning(string.Format("Reset buffer, dataLen {0} invalid", dataLen));
                    m_CycleReadBuffer.ResetBuffer();
                    m_LastErrorState = 1;
                    break;
                }

                // Waits for the rest of the frame: with dataLen 20 the buffer must hold 30 bytes
                // before anything is consumed.
                if (m_CycleReadBuffer.GetBufferLength() < LENGTH_PACK_HEADER + dataLen)
                {
                    break;  // 包体长度小于包头+包体长度，则继续接收
                }

                BinaryPacket packet = m_PacketCache;
                packet.protocalID = BitConverter.ToUInt16(headerPack, 0);
                uint msgIndex = BitConverter.ToUInt32(headerPack, 6);
                // Ordering is enforced only when UdpOnly is false; a frame with a lower index than
                // the last accepted one is skipped whole, error state 2 is set and the loop stops
                // for this call.
                if (false == UdpOnly && msgIndex < recvMsgIndex)
                {
                    LogUtility.LogWarning(string.Format("Old data, discard ", dataLen));
                    m_CycleReadBuffer.SkipBytes(LENGTH_PACK_HEADER + dataLen);
                    m_LastErrorState = 2;
                    break;
                }
                // Becomes the reference for later frames; with UdpOnly true every index is
                // accepted here.
                recvMsgIndex = msgIndex;

                m_LastErrorState = 0;
                // The header is consumed only after the frame is known to be complete and
                // accepted; then the body is copied into the reused cached packet.
                m_CycleReadBuffer.SkipBytes(LENGTH_PACK_HEADER);
                packet.Length = dataLen;
                m_CycleReadBuffer.ReadBytes(packet.data, dataLen);
                PushMessage(packet);
            }

            m_CycleReadBuffer.CompactBuffer();
        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        public override void Connect(IPAddress ip, int port)
        {
            m_IP = ip;
            m_Port = port;
            // The socket takes the address family of the target, so IPv6 addresses work as well as
            // IPv4.
            m_Client = new UdpClient(ip.AddressFamily);
            // Connecting a UDP socket only fixes its default remote, which the endpoint-less Send
            // calls rely on; no packet is exchanged here.
            m_Client.Connect(ip, port);
            m_RemoteEndPoint = m_Client.Client.RemoteEndPoint as IPEndPoint;

            LogUtility.Log("=========================UDP Local===================\n" + m_Client.Client.LocalEndPoint);
            LogUtility.Log("=========================UDP Remote===================\n" + m_RemoteEndPoint);
            m_Closed = false;
            // Starts the receive chain; each completed receive re-arms the next one in
            // ReceiveCallback.
            ReceiveAsync(m_Client);
            m_LastConnectingMS = NowInMillisecond;
            // A successful connect clears any reconnect request raised by earlier errors.
            needReConnect = false;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="packet"></param>
        public override void Send(BinaryPacket packet)
        {
            BinaryWriterCache.Writer cache = null;
            try
            {
                // Any failure, including a null socket after Close, is logged and, in UdpOnly
                // mode, becomes a reconnect request instead of propagating.
                cache = CreateBuffer(packet);
                m_Client.Send(cache.data, cache.Length);
                AddSendCounter(cache.Length);
            }
            catch (Exception e)
            {
                LogException(e);
                SetNeedReconnect(true);
            }
            // The pooled writer is released on both the success and the failure path.
            BinaryWriterCache.Release(cache);
        }

        /// <summary>
        /// 发送原始数据
        /// </summary>
        public override void SendRaw(byte[] buffer)
        {
            // Sends the bytes as given, with no header and without advancing sendMsgIndex.
            try
            {
                m_Client.Send(buffer, buffer.Length);
                AddSendCounter(buffer.Length);
            }
            catch (Exception e)
            {
                LogException(e);
                SetNeedReconnect(true);
            }
        }

        private void ReceiveAsync(UdpClient client)
        {
            try 
            {
                // The client is passed as state so the callback can tell which socket completed.
                client.BeginReceive(ReceiveCallback, client);
            }
            catch (Exception e)
            {
                LogException(e);
                SetNeedReconnect(true);
            }
        }

        /// <summary>
        /// Runs on a background I/O thread, not on the thread that calls Run.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpClient client = ar.AsyncState as UdpClient;
                // A callback from a socket that has since been closed or replaced by a reconnect
                // is ignored and does not re-arm receiving.
                if (m_Closed == false && client == m_Client)
                {
                    byte[] data = client.EndReceive(ar, ref m_RemoteEndPoint);
                    AssemblePacket(data, data.Length);
                    // Re-arms only after the datagram is assembled, so datagrams from one socket
                    // are assembled one at a time.
                    ReceiveAsync(client);
                    AddRecvCounter(data.Length);
                }
            }
            catch (Exception e)
            {
                LogException(e);
                SetNeedReconnect(true);
            }
        }

        public override void Run()
        {
            // The reconnect attempt happens before the base processing for this frame.
            TryReConnect();
            base.Run();
        }

        private void TryReConnect()
        {
            lock (this)
            {
                if (needReConnect == false)
                {
                    return;
                }
                if (m_IP == null)
                {
                    return;
                }
                // Throttle: if the last attempt was at 5000, nothing happens until
                // NowInMillisecond reaches 6000.
                if (NowInMillisecond - lastTryReconnectTick < 1000)
                {
                    return;
                }

                lastTryReconnectTick = NowInMillisecond;
                // Outgoing indices restart at 0 and buffered receive data is dropped before the
                // old socket is closed and a new one is connected to the saved address.
                sendMsgIndex = 0;
                ResetBuffer();
                Close();
                try
                {
                    LogUtility.LogWarning("TryReConnecting UDP");
                    Connect(m_IP, m_Port);
                }
                catch (Exception e)
                {
                    LogException(e);
                    // A failed attempt leaves the request set, so a later Run past the one-second
                    // window tries again.
                    SetNeedReconnect(true);
                }
            }
        }


        public bool UdpOnly 
        {
            get { return m_UdpOnly; }
            set { m_UdpOnly = value; }
        }

        private void SetNeedReconnect(bool needRec)
        {
            // Outside UdpOnly mode, errors are only logged and no reconnect is scheduled.
            if (UdpOnly)
            {
                needReConnect = needRec;
            }
        }
    }
}
