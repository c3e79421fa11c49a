/*
 * Defines the union red packet messages: payment parameters, packet and record data, and requests
 * to send, list, query, open and read the records of a packet. A packet is addressed by its string
 * id in the send, state, open and records requests. Opening a packet returns the same reply type
 * as the state query.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class RedPacketPayParam
    {
        public RedPacketType type;
        public int number;
        public uint receiverID;
        public string message;
        public int goodsID;
    }

    /// <summary>
    /// Inherits the payment parameters and adds the string id used by the requests below, a state
    /// and an expiry stamp.
    /// </summary>
    [Serializable]
    public class RedPacket : RedPacketPayParam
    {
        public string id;
        public RedPacketState state;
        public int expireTimestamp;
    }

    [Serializable]
    public class RedPacketRecord
    {
        public int diamond;
        public HeadInfo head;
    }

    [Serializable]
    [LightNet.MessageID(30660)]
	public class HttpRequestSendRedPacket : HttpRequestCommon<HttpResponseSendRedPacket>
	{
		public string id;
	}
	
	public class HttpResponseSendRedPacket : HttpResponseBase
	{
	}

    [Serializable]
    [LightNet.MessageID(30661)]
	public class HttpRequestUsableRedPackets : HttpRequestCommon<HttpResponseUsableRedPackets>
	{

	}

	public class HttpResponseUsableRedPackets : HttpResponseBase
	{
		public RedPacket[] redPackets;
	}

    [Serializable]
    [LightNet.MessageID(30662)]
	public class HttpRequestRedPacketState : HttpRequestCommon<HttpResponseRedPacketState>
	{
		public string id;
	}
	
	public class HttpResponseRedPacketState : HttpResponseBase
	{
		public RedPacketState state;
        public int diamond;
	}

    [Serializable]
    [LightNet.MessageID(30663)]
	public class HttpRequestOpenRedPacket : HttpRequestCommon<HttpResponseRedPacketState>
	{
		public string id;
	}

    [Serializable]
    [LightNet.MessageID(30664)]
	public class HttpRequestRedPacketRecords : HttpRequestCommon<HttpResponseRedPacketRecords>
	{
		public string id;
	}
	
	public class HttpResponseRedPacketRecords : HttpResponseBase
	{
        /// <summary>
        /// Totals for all claims come beside the records array, where each entry pairs a diamond
        /// amount with head data.
        /// </summary>
        public int allReceivedNum;
        public int allReceivedDiamond;
        public RedPacketRecord[] records;
	}
}
