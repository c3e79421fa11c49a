/*
 * Defines serializable HTTP request and response types for account login, binding, password reset
 * and ad id saving. Each request carries a MessageID attribute and names the response type it
 * expects. Login and bind requests share PlatformResponseLogin, and password reset has its own
 * response type.
 */
using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 密码登录
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.HTTP_PASSWORD_LOGIN)]
    public class PlatformRequestPasswordLogin : HttpRequestBase<PlatformResponseLogin>
    {
        public string accountName;//玩家账号
        public string password;//密码
        /// <summary>
        /// Whether accountName is treated as a phone number when this is set is up to the server.
        /// </summary>
        public bool isPhone;//是否是手机号登录
    }

    /// <summary>
    /// 登录到游戏服验证
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.HTTP_AUTO_LOGIN)]
    public class PlatformRequestAutoLogin : HttpRequestBase<PlatformResponseLogin>
    {
        public string accountName;//玩家账号
        /// <summary>
        /// Login replies and reset replies both carry a loginKey field of the same name.
        /// </summary>
        public string loginKey;//微端存下来的登录秘钥
    }

    //手机号登录
    [Serializable]
    [MessageID((ushort)GameMessageID.HTTP_PHONE_LOGIN)]
    public class PlatformRequestPhoneLogin : HttpRequestBase<PlatformResponseLogin>
    {
        public string phone;//手机号
        public string phoneAuthCode;//手机验证码
        public string newPassword;//新密码
    }

    /// <summary>
    /// The request carries both a password and a phone code, and it expects the shared login
    /// response.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.HTTP_BIND_PASSWORD)]
    //游客绑定 手机号绑定
    public class PlatformRequestBind : HttpRequestBase<PlatformResponseLogin>
    {
        public string openID;//渠道账号openID
        public int pfID;//渠道id
        public string phone;//手机号
        public string phoneAuthCode;//手机验证码
        public string password;//密码
    }

    /// <summary>
    /// Sends the channel openID, openkey and pfID together with the device id.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.HTTP_BIND_TOURIST)]
    //游客绑定 判断有没有绑定渠道id
    public class PlatformRequestTouristBind : HttpRequestBase<PlatformResponseLogin>
    {
        public string openID;//渠道账号openID
        public string openkey;
        public int pfID;//渠道id
        public string deviceID;//设备id
    }

    /// <summary>
    /// The shared reply for all five login and bind requests above, carrying account, channel and
    /// login key data.
    /// </summary>
    [Serializable]
    public class PlatformResponseLogin : HttpResponseBase
    {
        public string accountName;//玩家账号
        public string openID;//渠道账号openID
        public string openKey;//渠道验证秘钥
        public string loginKey;//微端登录验证秘钥
        public string phone;//手机号
    }

    #region 找回密码相关

    /// <summary>
    /// The reply is the bare HttpResponseBase, so it has no fields of its own beyond the base.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.Phone_AuthCode)]
    //请求验证码
    public class PlatformRequestPhoneAuthCode : HttpRequestBase<HttpResponseBase>
    {
        /// <summary>
        /// 手机号
        /// </summary>
        public string phone;
        /// <summary>
        /// 调用原因 请参考PhoneAuthCodeReason枚举
        /// </summary>
        public int reason;
    }

    /// <summary>
    /// Its reply returns the account name and a new loginKey rather than the full login response.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.CMD_RESET_PASSWORD)]
    public class PlatformRequestResetPassword : HttpRequestBase<PlatformResponseResetPassword>
    {
        public string newPassword;//新密码
        public string phone;//手机号
        public string phoneAuthCode;//手机验证码
    }

    //重置密码
    [Serializable]
    public class PlatformResponseResetPassword : HttpResponseBase
    {
        public string accountName;//玩家账号
        public string loginKey;//微端登录验证秘钥
    }
    #endregion

    #region 好友助力相关
    /// <summary>
    /// This request derives from HttpRequestCommon, unlike the Platform requests above, which
    /// derive from HttpRequestBase.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.CMD_BINDING_FB)]
    public class HttpRequestBandingFB : HttpRequestCommon<HttpResponseBase>
    {
        public string fbUid;
    }
    #endregion

    #region 绑定
    /// <summary>
    /// Sends two separate ad identifier strings in one request.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.CMD_Bind_AD)]
    public class HttpRequestSaveAdID : HttpRequestCommon<HttpResponseBase>
    {
        public string ADIDS;
        public string AdvertisingID;
    }
    #endregion
}
