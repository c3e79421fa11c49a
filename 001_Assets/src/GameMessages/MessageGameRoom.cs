/*
 * Messages for custom game rooms. A room is created from a CustomRoomInfo plus a password and is
 * then referred to by roomID in every later request: heartbeat, invite lookup and invite, password
 * check, room-server lookup, witness, exit, owner or position change, and game start. Room lists
 * are fetched by type, search text and a start/end range. Requests with nothing to return beyond
 * status are answered with a bare HttpResponseBase.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;
namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomHeartbeat)]
    public class HttpRequestCustomRoomHeartbeat : HttpRequestCommon<HttpResponseCustomRoomHeartbeat>
    {
        public int roomID;
    }

    [Serializable]
    public class HttpResponseCustomRoomHeartbeat : HttpResponseBase
    {
        /// <summary>
        /// Heartbeat reply timing values; their units are not given by these types.
        /// </summary>
        public int interval;
        public int expiredTime;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomInviteInfo)]
    public class HttpRequestCustomRoomInviteInfo : HttpRequestCommon<HttpResponseCustomRoomInviteInfo>
    {
        public int roomID;
    }

    [Serializable]
    public class HttpResponseCustomRoomInviteInfo : HttpResponseBase
    {
        /// <summary>
        /// Single position and tag values for one room. HttpRequestCustomRoomInvite sends the same
        /// kinds of values as the posIDs and tags arrays.
        /// </summary>
        public int posID;
        public int tag;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomInvite)]
    public class HttpRequestCustomRoomInvite : HttpRequestCommon<HttpResponseBase>
    {
        public int roomID;
        /// <summary>
        /// Role ids use UInt32, the same type as newRoleID and the witness reply's roleID.
        /// </summary>
        public uint[] roleIDs;
        public int[] posIDs;
        public int[] tags;
    }

    [Serializable]
    public class CustomRoomInfoExtras
    {
        /// <summary>
        /// Two arrays of room options, keys and float values, carried inside CustomRoomInfo.
        /// </summary>
        public int[] enableKeys;
        public float[] values;
    }
    
    [Serializable]
    public class CustomRoomInfo
    {
        public string roomName;
        public int roomID;
        public int roomType;
        public HeadInfo owner;
        public int participants;
        public int maxPlayers;
        public int roomFlag;
        /// <summary>
        /// CustomRoomInfo has only this flag and no password field, so the password itself travels
        /// only in the create and check requests.
        /// </summary>
        public int pwdFlag;
        public int roomStatus;
        public CustomRoomInfoExtras extras;
        public int battleTime;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomCreate)]
    public class HttpRequestCustomRoomCreate : HttpRequestCommon<HttpResponseCustomRoomCreate>
    {
        /// <summary>
        /// Password sent outside info, as noted at pwdFlag.
        /// </summary>
        public string pwd;
        public CustomRoomInfo info;
    }

    [Serializable]
    public class HttpResponseCustomRoomCreate : HttpResponseBase
    {
        /// <summary>
        /// The server's copy of the created room, which includes the roomID that later requests
        /// use.
        /// </summary>
        public CustomRoomInfo info;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestGetCustomRoomLists)]
    public class HttpRequestGetCustomRoomLists : HttpRequestCommon<HttpResponseGetCustomRoomLists>
    {
        public int roomType;
        public string search;
        /// <summary>
        /// Bounds of the slice of the list to return, used with roomType and search to filter it.
        /// </summary>
        public int start;
        public int end;
    }

    [Serializable]
    public class HttpResponseGetCustomRoomLists : HttpResponseBase
    {
        public CustomRoomInfo[] infos;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCheckRoomPwd)]
    public class HttpRequestCheckRoomPwd : HttpRequestCommon<HttpResponseCheckRoomPwd>
    {
        public int roomID;
        public string pwd;
    }

    [Serializable]
    public class HttpResponseCheckRoomPwd : HttpResponseBase
    {
        public int result;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomServer)]
    public class HttpRequestCustomRoomServer : HttpRequestCommon<HttpResponseCustomRoomServer>
    {
        public int roomID;
    }

    [Serializable]
    public class HttpResponseCustomRoomServer : HttpResponseBase
    {
        /// <summary>
        /// Where to connect for this room: the address and port, a time value and an auth key for
        /// the room server.
        /// </summary>
        public string ip;
        public int port;
        public int time;
        public string roomAuthKey;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomWitness)]
    public class HttpRequestCustomRoomWitness : HttpRequestCommon<HttpResponseCustomRoomWitness>
    {
        public int roomID;
    }

    [Serializable]
    public class HttpResponseCustomRoomWitness : HttpResponseBase
    {
        public UInt32 roleID;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomExit)]
    public class HttpRequestCustomRoomExit : HttpRequestCommon<HttpResponseBase>
    {
        public int roomID;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomChangeOwner)]
    public class HttpRequestCustomRoomChangeOwner : HttpRequestCommon<HttpResponseBase>
    {
        public int roomID;
        /// <summary>
        /// The role that becomes room owner, using the same UInt32 id type as the invite roleIDs.
        /// </summary>
        public UInt32 newRoleID;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomChangePos)]
    public class HttpRequestCustomRoomChangePos : HttpRequestCommon<HttpResponseBase>
    {
        public int roomID;
        public int posType;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCustomRoomStartGame)]
    public class HttpRequestCustomRoomStartGame : HttpRequestCommon<HttpResponseBase>
    {
        public int roomID;
    }
}
