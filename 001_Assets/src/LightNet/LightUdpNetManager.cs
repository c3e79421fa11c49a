/*
 * Unity component that owns one LightUdpClient and routes its decoded messages to registered
 * listeners of type T. Connect accepts an IP literal or a host name. Names are resolved
 * asynchronously, and the DNS callback runs off the main thread, so it only sets flags that Update
 * turns into client creation or a disconnect notification. Update also drives the client's Run
 * every frame. OnDecodePacket collects decoded messages into the client's list, and
 * OnReceiveMessage, assigned as the client's callback, calls the listener method whose single
 * parameter type matches the message, as mapped by reflection in Awake.
 */
using System;
using System.Net;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace LightNet
{
    public class LightUdpNetManager<T> : MonoBehaviour where T : LightNetBehaviour
    {
        /// <summary>
        /// Passed to LightUdpClient.Initialize as the buffer size, with MaxUdpPacketSize as the
        /// largest accepted packet body.
        /// </summary>
        public int NetBufferSize = 8192;
        public int MaxUdpPacketSize = 4096;

        private LightUdpClient m_UdpClient;

        /// <summary>
        /// Listeners may be destroyed while registered; entries equal to null are pruned before
        /// each notification.
        /// </summary>
        private List<T> m_Listeners = new List<T>();

        #region Connect Data
        private IPAddress m_IP;
        private string m_Host;
        private int m_PortUdp;
        /// <summary>
        /// Written by the DNS callback thread, then read and cleared by Update on the main thread.
        /// </summary>
        private bool m_DNSResolved;
        private bool m_DNSFailed;
        #endregion

        #region Flow Stats
        private bool m_EnableStatFlow;
        #endregion

        #region Message related
        /// <summary>
        /// Maps a message type to the method of T that handles it; filled once in Awake.
        /// </summary>
        private Dictionary<Type, MethodInfo> m_MessageType2Callback = new Dictionary<Type, MethodInfo>();
        /// <summary>
        /// One argument array, reused for every reflective call so that no array is allocated per
        /// message.
        /// </summary>
        private object[] m_CachedParams = new object[1];
        #endregion

        #region Accessors
        /// <summary>
        /// The statistics accessors return 0, or an empty string for StatFlow, while no client
        /// exists.
        /// </summary>
        public int SendRate
        {
            get { return GetSendRate(m_UdpClient); }
        }

        public int SendTotal
        {
            get { return GetSendTotal(m_UdpClient); }
        }

        public int RecvRate
        {
            get { return GetRecvRate(m_UdpClient); }
        }

        public int RecvTotal
        {
            get { return GetRecvTotal(m_UdpClient); }
        }

        public string StatFlow
        {
            get { return string.Format("=====UDP=====\n{0}", GetStateFlow(m_UdpClient)); }
        }

        public bool EnableStatFlow
        {
            get { return m_EnableStatFlow; }
            // Applies the value to the current client if there is one and records it either way.
            set
            {
                SetStateFlow(m_UdpClient, value);
                m_EnableStatFlow = value;
            }
        }

        public string Host
        {
            get { return m_Host; }
        }

        public int PortUdp
        {
            get { return m_PortUdp; }
        }
        #endregion


        protected void Awake()
        {
            Type type = typeof(T);
            // Only public instance methods declared on T itself are considered, not inherited
            // ones; each with exactly one parameter becomes the handler for that parameter's type,
            // and two such methods with the same parameter type make Add throw.
            MethodInfo[] methods = type.GetMethods(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            foreach (MethodInfo method in methods)
            {
                ParameterInfo[] parms = method.GetParameters();
                if (parms.Length == 1)
                {
                    m_MessageType2Callback.Add(parms[0].ParameterType, method);
                }
            }
        }

        private void OnDestroy()
        {
            Disconnect();
        }

        protected void Update()
        {
            // DNS results are acted on here so that client creation and listener calls happen on
            // the main thread.
            if (m_DNSResolved)
            {
                OnDNSResolved();
                m_DNSResolved = false;
            }
            if (m_DNSFailed)
            {
                m_DNSFailed = false;
                Debugger.LogWarning("Resolving Dns failed " + m_Host);
                OnDisconnected();
            }

            if (m_UdpClient != null)
            {
                // Runs the client every frame, which also lets it retry a broken connection.
                m_UdpClient.Run();
            }
        }

        #region Flow Stats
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
        #endregion

        public void AddListener(T listener)
        {
            m_Listeners.Add(listener);
        }

        public void TriggerReConnect()
        {
        }

        /// <summary>
        /// 发起连接请求
        /// </summary>
        public void Connect(string ip, int portUdp)
        {
            m_Host = ip;
            m_PortUdp = portUdp;

            // An IP literal skips DNS and creates the client synchronously within this call.
            if (IPAddress.TryParse(ip, out m_IP))
            {
                OnDNSResolved();
                return;
            }
            else
            {
                // A host name resolves asynchronously; OnGetHostEntryCallback receives the result
                // and a later Update acts on it.
                Dns.BeginGetHostEntry(m_Host, OnGetHostEntryCallback, null);
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("Resolving Dns " + m_Host);
                }
            }
        }

        private void OnGetHostEntryCallback(IAsyncResult ar)
        {
            try
            {
                // Only the first returned address is used; an empty address list or a lookup error
                // throws here and is reported as a failed resolution.
                m_IP = Dns.EndGetHostEntry(ar).AddressList[0];
                m_DNSResolved = true;
            }
            catch (Exception)
            {
                m_DNSFailed = true;
            }
        }

        /// <summary>
        /// Any exception while creating or connecting the client is logged and reported to
        /// listeners as a disconnect.
        /// </summary>
        private void OnDNSResolved()
        {
            try
            {
                CreateUdpClient();
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e.Message);
                OnDisconnected();
            }
        }

        private void CreateUdpClient()
        {
            // Does nothing, and notifies no one, unless both a non-zero UDP port and an address
            // are known.
            if (m_PortUdp != 0 && m_IP != null)
            {
                if (m_UdpClient != null)
                {
                    // The previous client is closed before it is replaced, so its pending receive
                    // callback is ignored.
                    m_UdpClient.Close();
                }
                
                m_UdpClient = new LightUdpClient();
                m_UdpClient.Initialize(NetBufferSize, MaxUdpPacketSize);
                // UdpOnly enables reconnect on errors and turns off the client's dropping of
                // out-of-order frames.
                m_UdpClient.UdpOnly = true;
                m_UdpClient.OnDecodePacket = OnDecodePacket;
                m_UdpClient.OnReceiveMessage = OnReceiveMessage;
                m_UdpClient.Connect(m_IP, m_PortUdp);
                // Listeners are told they are connected as soon as Connect returns; no reply from
                // the server is awaited.
                OnConnected();
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public void Disconnect()
        {
            // Drops the client without notifying listeners.
            if (m_UdpClient != null)
            {
                m_UdpClient.Close();
                m_UdpClient = null;
            }
        }

        #region Send
        public void Send<M>(M msg) where M : CmdOrRpc
        {
            // Messages that are not UdpCmdOrRpc are dropped without error.
            if (msg is UdpCmdOrRpc)
            {
                SendUdp(msg);
            }
        }

        private void SendUdp<M>(M msg) where M : CmdOrRpc
        {
            // Sending before a client exists does nothing.
            if (m_UdpClient != null)
            {
                var packet = LightMessageEncoder.PackMessage(msg);
                m_UdpClient.Send(packet);
            }
        }

        public void SendRawUdp(byte[] data)
        {
            if (m_UdpClient != null)
            {
                m_UdpClient.SendRaw(data);
            }
        }
        #endregion

        #region Events
        private void ValidateListeners()
        {
            // The index advances only when nothing was removed, so the entry that shifts into slot
            // i is checked as well.
            for (int i = 0; i < m_Listeners.Count;)
            {
                var item = m_Listeners[i];
                if (item == null)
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
            ValidateListeners();
            for (int i = 0; i < m_Listeners.Count; ++i)
            {
                m_Listeners[i].OnConnected();
            }
        }

        private void OnDisconnected()
        {
            ValidateListeners();
            for (int i = 0; i < m_Listeners.Count; ++i)
            {
                m_Listeners[i].OnDisconnected();
            }
        }

        private void OnSystemError(int err)
        {
            ValidateListeners();
            for (int i = 0; i < m_Listeners.Count; ++i)
            {
                m_Listeners[i].OnSystemError(err);
            }
        }

        /// <summary>
        /// Adds one decoded packet to the client's message list, locking the list while changing
        /// it; returns true only when a newly decoded message was appended.
        /// </summary>
        private bool OnDecodePacket(BinaryPacket packet, List<object> msgList)
        {
            object msg = LightMessageDecoder.UnPackMessage(packet);
            lock (msgList)
            {
                if (msg != null)
                {
                    var type = msg.GetType();
                    // Only the newest message of a discardable type is kept: with [A1, B1] queued,
                    // a decoded A2 overwrites A1 in place, giving [A2, B1], and the method returns
                    // false.
                    if (LightMessageRegister.MessageDiscardable[type])
                    {
                        for (var m = 0; m < msgList.Count; ++m)
                        {
                            object old = msgList[m];
                            if (old != null && old.GetType() == type)
                            {
                                msgList[m] = msg;
                                return false;
                            }
                        }
                    }
                    msgList.Add(msg);
                    return true;
                }
                else
                {
                    // An undecodable packet still takes a slot, as null; OnReceiveMessage ignores
                    // null entries.
                    msgList.Add(null);
                    return false;
                }
            }
        }

        protected void OnReceiveMessage(object msg)
        {
            ValidateListeners();
            if (msg == null)
            {
                return;
            }
            Type type = msg.GetType();
            // Message types with no handler method on T are ignored.
            if (m_MessageType2Callback.ContainsKey(type) == false)
            {
                return;
            }

            MethodInfo onMsgMethod = m_MessageType2Callback[type];
            m_CachedParams[0] = msg;
            // The same handler is invoked on every listener, in registration order.
            for (int i = 0; i < m_Listeners.Count; ++i)
            {
                T listener = m_Listeners[i];
                onMsgMethod.Invoke(listener, m_CachedParams); // [SLOW] 反射机制
            }
        }
        #endregion
    }
}
