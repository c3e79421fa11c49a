using System;
using LightNet;


namespace GameMessages
{
    #region 上行中转聊天消息
    /// <summary>
    /// [CMD] 登记频道用户
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_CHANNEL_REGISTER)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatChannelRegister : CmdOrRpc
    {
        /// <summary>
        /// Only the channel register carries channelID. The peer register has roleID, playerInfo,
        /// authKey and timeStamp but no channel.
        /// </summary>
        public uint channelID;
        public uint roleID;
        public PlayerPublicInfo playerInfo;
        public string authKey;
        /// <summary>
        /// timeStamp is sent alongside authKey as a plain int.
        /// </summary>
        public int timeStamp;
    }

    /// <summary>
    /// [CMD] 注销频道用户
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_CHANNEL_DEREGISTER)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatChannelDeregister : CmdOrRpc
    {
    }

    /// <summary>
    /// [CMD] 转发频道消息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_CHANNEL_FORWARD)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatChannelForward : CmdOrRpc
    {
        /// <summary>
        /// These four content fields match the ones RpcRelayChatChannelReceive delivers. The server
        /// adds the sender's channelID, roleID and playerInfo there.
        /// </summary>
        public bool isVocal;
        public int length;
        public string data;
        public int bubbleId;			   //对话内容编号
    }

    #endregion

    #region 上行中转聊天心跳包
    /// <summary>
    /// Has no fields, so the message id alone is the heartbeat.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_HEARTBEAT)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatHeartbeat : CmdOrRpc
    {
    }
    #endregion

    #region 上行中转私聊消息
    /// <summary>
    /// [CMD] 登记私聊用户
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_REGISTER)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatPeerRegister : CmdOrRpc
    {
        /// <summary>
        /// Here roleID is the registering user's own id. In CmdRelayChatPeerForward the same name
        /// refers to the receiver.
        /// </summary>
        public uint roleID;
        public PlayerPublicInfo playerInfo;
        public string authKey;
        public int timeStamp;
    }

    /// <summary>
    /// [CMD] 注销私聊用户
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_DEREGISTER)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatPeerDeregister : CmdOrRpc
    {
    }

    /// <summary>
    /// [CMD] 转发私聊消息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_FORWARD)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatPeerForward : CmdOrRpc
    {
        /// <summary>
        /// Unlike roleID in CmdRelayChatPeerRegister, this names the receiver.
        /// </summary>
        public uint roleID;		   //接受的角色编号
        public bool isVocal;
        public int length;
        public string data;
        /// <summary>
        /// Uses the same meaning as bubbleId in the receive messages.
        /// </summary>
        public int bubbleId;			//对话内容编号
    }

    /// <summary>
    /// [CMD] 拉取私聊消息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_CHAT_PEER_PULL)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatPeerPull : CmdOrRpc
    {
    }
    #endregion

    /// <summary>
    /// [CMD] 频道上次接收消息时间
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_RELAY_UNION_LAST_MESSAGE_TIME)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class CmdRelayChatUnionLastMessageTime : CmdOrRpc
    {
        /// <summary>
        /// An int, like every timeStamp field in these relay messages.
        /// </summary>
        public int time;
    }
}
