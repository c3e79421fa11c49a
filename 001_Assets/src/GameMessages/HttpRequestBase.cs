using UnityEngine;

namespace GameMessages
{
    /// <summary>
    /// This class holds no fields. T only ties each request type to the response type it expects,
    /// and must derive from HttpResponseBase.
    /// </summary>
    public class HttpRequestBase<T> where T : HttpResponseBase
    {
    }

    public class HttpRequestCommon<T> : HttpRequestBase<T> where T : HttpResponseBase
    {
        /// <summary>
        /// These initializers read LocalPlayerDatabase when the request is constructed. Build
        /// requests only after login info is set, because an object made earlier keeps the old
        /// values.
        /// </summary>
        public string authKey = LocalPlayerDatabase.LoginInfo.authKey;//player authKey
        public string accountName = LocalPlayerDatabase.LoginInfo.accountName;//player name, can not be changed

        public uint roleID = LocalPlayerDatabase.LoginInfo.roleID;//account id returned by login server

        public int pfID = (int)LocalPlayerDatabase.LoginPlatformID;//platform id (eg. android、ios, qq, wechat...)

        public string deviceID = VirtualUniqueDeviceID.ID;//player unique device id
        public string bundleIdentifier = Application.identifier;//android version process name in the manifest file, ios version bundle id or bundle short version
        public string version = Application.version;
    }

    public class HttpResponseBase
    {
        public int errorCode;//indicate actions status (0 for success, specific numbers denote kinds of errors)
        public string errorMsg;//error details
    }
}
