/*
 * Declares account and asset messages. Each request class derives from HttpRequestCommon, with its
 * reply type as the generic argument, and carries a MessageID; each reply extends
 * HttpResponseBase. The asset snapshot reply gathers currencies, owned cosmetics and items, charm
 * standings and the current skin into one object.
 */
namespace GameMessages
{
    using LightNet;
    using System;

    [MessageID(30061), Serializable]
    public class HttpRequestResetAccountName : HttpRequestCommon<HttpResponseResetAccountName>
    {
        public string newAccountName;
    }

    [Serializable]
    public class HttpResponseResetAccountName : HttpResponseBase
    {
        public string newAccountName;
    }

    [MessageID(30062), Serializable]
    public class HttpRequestExchangePiece : HttpRequestCommon<HttpResponseExchangePiece>
    {
        public int[] skinIDList;
    }

    [Serializable]
    public class HttpResponseExchangePiece : HttpResponseBase
    {
        /// <summary>
        /// A single int count comes back for the whole skinIDList sent in the request, not one
        /// value per skin ID.
        /// </summary>
        public int num;
    }

    [MessageID(30064), Serializable]
    public class HttpRequestAssetsInfo : HttpRequestCommon<HttpResponseAssetsInfo>
    {
    }

    [Serializable]
    public class HttpResponseAssetsInfo : HttpResponseBase
    {
        public int gold;
        public int diamonds;
        /// <summary>
        /// The only fractional currency here: sugarBean is a double, while gold and diamonds are
        /// ints capped at 2,147,483,647.
        /// </summary>
        public double sugarBean;
        public SkinInfo[] skinsOwned;
        public SkinInfo currentSkin;
        public int currentCloth;
        public SkinPieceInfo[] skinsOwnedPiece;
        public OrnamentInfo[] ornaments;
        public PendantInfo[] pendants;
        public WingsMsgInfo[] wings;
        public TailPipeMsgInfo[] tailPipes;
        public HeadBoxInfo[] headBoxesOwned;
        public BubbleBoxMsgInfo[] bubbleBoxesOwned;
        public AudioUploadInfo mySpaceAudio;
        public ItemInfo[] renewTicketOwned;
        public ClothInfo[] clothOwned;
        public ItemInfo[] clothMaterialOwned;
        public int charmLevel;
        public int charmValue;
        public int charmLocalRank;
        public int charmRank;
        public int totalReceiveGiftCount;
        public bool isClothOpen;
    }

    [MessageID(30065), Serializable]
    public class HttpRequestUploadClientAndDeviceInfo : HttpRequestCommon<HttpResponseBase>
    {
        public string deviceInfo;
    }
}
