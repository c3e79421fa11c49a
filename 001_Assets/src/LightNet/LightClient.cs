/*
 * Base class for a network client that buffers incoming bytes, turns received packets into message
 * objects and hands them to the main thread, while keeping simple traffic statistics. PushMessage,
 * protected for subclasses, takes each packet and either lets OnDecodePacket fill the shared
 * message list or queues the raw packet. Run drains that list under its lock into OnReceiveMessage
 * and, once more than a second has passed, rolls the byte counters and per-protocol figures up
 * into StatFlow. Initialize has to run first, since it creates the read buffer and the packet
 * cache.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Linq;
// =========================================================================== //
namespace LightNet{

    /// <summary>
    /// 通信客戶端
    /// </summary>
    public abstract class LightClient{
        public DecodePacketCallback   OnDecodePacket;
        /// <summary>
        /// Receives each packet together with the receive list itself; it must add decoded messages
        /// to that list on its own, and returns true when the packet should be counted in the
        /// traffic statistics.
        /// </summary>
        public delegate bool DecodePacketCallback(BinaryPacket packet,List<object> msgList);

        public Delegates.ObjectCallback<object>            OnReceiveMessage; //主线程运行消息队列

        /// <summary>
        /// 消息緩存，統一放在主線程執行回調
        /// </summary>
        private List<object>                               m_ReceiveMsgs = new List<object>();  
        protected CycleBuffer                              m_CycleReadBuffer; //數據緩存區，由子類向緩存區寫入數據，由父類讀取
        /// <summary>
        /// -2 marks a time not recorded yet; the PassingMS properties return such negative values
        /// as they are instead of an elapsed time.
        /// </summary>
        protected long                                     m_LastClosingMS = -2; //最後關閉時的系統時間
        protected long                                     m_LastConnectingMS = -2; //最後開始連接時的系統時間
        protected long                                     m_LastReceivePacketMS = -2; //最後收包時的系統時間
        protected int                                      m_LastErrorState = -2; //最後錯誤狀態
        
        protected int                                      maxDataLength; //最大數據包大小

        private int sendTotal;
        private int recvTotal;
        private int sendCounter;
        private int recvCounter;
        private int sendRate;
        private int recvRate;

        private long                                       lastCounterTick; //最後刷新時間
        private long                                       totalStatTime; //統計時長

        private Dictionary<ushort, int>                    statFlow = new Dictionary<ushort, int>(); //流量統計緩存
        private Dictionary<ushort, int>                    statFlowPPS = new Dictionary<ushort, int>(); //流量統計緩存
        
        private StringBuilder                              statflowSB = new StringBuilder(); //流量統計緩存
        private string                                     statFlowResult; //流量統計結果

        /// <summary>
        /// 數據包緩存（線程中使用）
        /// </summary>
        protected BinaryPacket m_PacketCache;


        /// <summary>
        /// 連接
        /// </summary>
        public abstract void Connect(IPAddress ip, int port);

        /// <summary>
        /// 發送數據
        /// </summary>
        public abstract void Send(BinaryPacket packet);

        public abstract void SendRaw(byte[] data);

        /// <summary>
        /// Allocates the read buffer and one reusable packet whose data array holds maxDataLength
        /// bytes; other members rely on these, so this must be called first.
        /// </summary>
        public virtual void Initialize(int bufferSize, int _maxDataLength){
            m_CycleReadBuffer = new CycleBuffer(bufferSize);
            maxDataLength     = _maxDataLength;
            m_PacketCache     = new BinaryPacket();
            m_PacketCache.data = new byte[maxDataLength];
        }

        public virtual void Run(){
            // The callback runs while the lock is held, so PushMessage's queuing path waits until
            // the whole queue is drained.
            lock (m_ReceiveMsgs){
                while (m_ReceiveMsgs.Count > 0){
                    object msg = m_ReceiveMsgs[0];
                    m_ReceiveMsgs.RemoveAt(0);
                    if (OnReceiveMessage != null) OnReceiveMessage(msg);
                }
            }
            long now = NowInMillisecond;
            // lastCounterTick starts at 0, so the first Run always flushes; after that each window
            // is just over one second, which makes sendRate and recvRate roughly bytes per second.
            if (now - lastCounterTick > 1000) {
                FlushStatFlowResult();              
                lastCounterTick = now;
            }
        }

     
        /// <summary>
        /// 发送总量
        /// </summary>
        public int SendTotal {
            get {
                return sendTotal;
            }
        }

        public int SendRate {
            get {
                return sendRate;
            }
        }

        /// <summary>
        /// 接收总量
        /// </summary>
        public int RecvTotal {
            get {
                return recvTotal;
            }
        }

        public int RecvRate {
            get {
                return recvRate;
            }
        }



        /// <summary>
        /// 关闭后的时间
        /// </summary>
        public long ClosingPassingMS {
            get {
                // Returns the stored negative marker, such as -2, when no close has been recorded,
                // so callers can tell that case apart from an elapsed time.
                if (m_LastClosingMS < 0) return m_LastClosingMS;
                return NowInMillisecond - m_LastClosingMS;
            }
        }

        /// <summary>
        /// 开始连接的时间
        /// </summary>
        public long ConnectingPassingMS {
            get {
                if (m_LastConnectingMS < 0) return m_LastConnectingMS;
                return NowInMillisecond - m_LastConnectingMS;
            }
        }

        /// <summary>
        /// 最后收包的时间
        /// </summary>
        public long ReceivePacketPassingMS {
            get {
                if (m_LastReceivePacketMS < 0) return m_LastReceivePacketMS;
                return NowInMillisecond - m_LastReceivePacketMS;
            }
        }

        /// <summary>
        /// 最后出错的错误码
        /// </summary>
        public int LastErrorState {
            get {
                return m_LastErrorState;
            }
        }

        protected long NowInMillisecond {
            get {
                // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds of local
                // time.
                return System.DateTime.Now.Ticks / 10000;
            }
        }

        protected void LogException(Exception e) {
            LogUtility.LogWarning(e.ToString());
        }

        protected void AddSendCounter(int size) {
            if (!EnableStatFlow)
                return;
            sendCounter += size;
        }

        protected void AddRecvCounter(int size) {
            if (!EnableStatFlow)
                return;
            recvCounter += size;
        }

        protected void ResetBuffer() {
            m_CycleReadBuffer.ResetBuffer();
        }

        /// <summary>
        /// With a decoder set, the decoder adds to m_ReceiveMsgs without this method taking the
        /// lock; otherwise the raw packet itself is queued under the lock.
        /// </summary>
        protected void PushMessage(BinaryPacket packet) {
            if (OnDecodePacket != null) {
                bool push = OnDecodePacket(packet, m_ReceiveMsgs);
                if (push) this.AddStatFlow(packet.protocalID, packet.Length);
            }
            else {
                lock (m_ReceiveMsgs) {
                    m_ReceiveMsgs.Add(packet);
                    this.AddStatFlow(packet.protocalID, packet.Length);
                }               
            }
        }

        /// <summary>
        /// 流量统计记录
        /// </summary>
        /// <param name="protocalID"></param>
        /// <param name="len"></param>
        private void AddStatFlow(ushort protocalID, int len) {
            if (!EnableStatFlow) return;
            lock (statFlow) {
                // Adds 10 bytes to each packet's length before counting: a 90-byte packet adds 100
                // to its protocol's total and 1 to its packet count.
                len += 10;
                if (!statFlow.ContainsKey(protocalID))
                    statFlow[protocalID] = 0;
                statFlow[protocalID] += len;
                if (!statFlowPPS.ContainsKey(protocalID))
                    statFlowPPS[protocalID] = 0;
                statFlowPPS[protocalID]++;
            }
        }

        private void FlushStatFlowResult() {
            if (!EnableStatFlow) return;
            lock (statFlow) {
                // The counters hold bytes added since the previous flush, so they become the
                // latest rate and are then folded into the running totals.
                sendRate = sendCounter;
                recvRate = recvCounter;

                sendTotal += sendCounter;
                recvTotal += recvCounter;

                // Skipped on the first flush, when there is no previous tick to measure from.
                if (lastCounterTick != 0)
                    totalStatTime += NowInMillisecond - lastCounterTick;


                sendCounter = 0;
                recvCounter = 0;

                statflowSB.Length = 0;
                statflowSB.AppendLine(string.Format("Time:{0}s", (int)(totalStatTime / 1000f)));

                // statFlow is never cleared, so each line shows a protocol's total since start in
                // KB, largest first, beside its packet count since the last flush: for protocol 7,
                // 2048 bytes and 5 packets print as 7:2.0KB 5p/s.
                var dataList = from pair in statFlow orderby pair.Value descending select pair;
                foreach (var pair in dataList) {
                    int pps = statFlowPPS.ContainsKey(pair.Key) ? statFlowPPS[pair.Key] : 0;
                    statflowSB.Append(string.Format("{0}:{1:N1}KB {2}p/s\n", pair.Key, pair.Value / 1024f, pps));
                }
                statFlowResult = statflowSB.ToString();
                // Only the packet counts are reset, which keeps the p/s figure per flush window.
                statFlowPPS.Clear();
            }
        }

        public string StatFlow {
            get {
                return statFlowResult;
            }
        }

        /// <summary>
        /// When false, the byte counters, per-protocol statistics and StatFlow text all stop
        /// updating.
        /// </summary>
        public bool EnableStatFlow {
            get;
            set;
        }
    }

}
