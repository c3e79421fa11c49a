using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 频道消息接收
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_CHANNEL_RECEIVE)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcRelayChatChannelReceive : CmdOrRpc
    {
        /// <summary>
        /// Adds the sender's channelID, roleID and playerInfo to the content fields of
        /// CmdRelayChatChannelForward.
        /// </summary>
        public uint channelID;
        public uint roleID;
        public PlayerPublicInfo playerInfo;
        public bool isVocal; //是否是语音	
        public int length;   //语音长度
        public string data;  //包含base64字符串等
        public int timeStamp;//记录play的时长
        public int bubbleId;	//对话气泡表id  0 代表为自定义内容
    }

    /// <summary>
    /// 自定义聊天结构体
    /// </summary>
    [Serializable]
    public class CustomChat
    {
        /// <summary>
        /// Has no MessageID, so it is never sent as a message by itself.
        /// </summary>
        public ChatType chatType; //聊天类型
        public int[] parameter;//所需要的参数seq
        public string[] stringParameter;//所需要的参数内容
    }

    /// <summary>
    /// 频道消息禁止
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_CHANNEL_FORBID)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcRelayChatChannelForbid : CmdOrRpc
    {
        /// <summary>
        /// The forbid carries only this int timestamp and no reason.
        /// </summary>
        public int timeStamp;
    }

    /// <summary>
    /// 私聊消息对方
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_PEND)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcRelayChatPeerPend : CmdOrRpc
    {
    }

    /// <summary>
    /// 私聊消息接收
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_RECEIVE)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcRelayChatPeerReceive : CmdOrRpc
    {
        /// <summary>
        /// One receive can hold several entries, so peer messages arrive in batches.
        /// </summary>
        public RelayChatPeerEntryInfo[] entryInfo;
    }

    /// <summary>
    /// Has no MessageID. It travels only inside RpcRelayChatPeerReceive.entryInfo.
    /// </summary>
    [Serializable]
    public class RelayChatPeerEntryInfo
    {
        public uint roleID;// 自己跟自己聊天的话 是对方的角色ID
        public bool isVocal;//是否是语音
        public int length; //语音长度
        public string data; //包含base64字符串等
        public int timeStamp;//记录play的时长
        public int bubbleId;		//对话内容编号
    }

    /// <summary>
    /// 私聊中转服务器被重分配
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_SERVER_REASSIGN)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcRelayChatPeerServerReassign : CmdOrRpc
    {
    }
}
