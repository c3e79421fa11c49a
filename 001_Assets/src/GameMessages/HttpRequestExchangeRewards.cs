/*
 * Request that submits a redemption code as a string; the response returns an array of
 * ExchangeRewardInfo next to the inherited errorCode and errorMsg.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30045)]
    public class HttpRequestExchangeRewards : HttpRequestCommon<HttpResponseExchangeRewards>
    {
        public string exchangeCode;          //不分大小写
    }

    [Serializable]
    public class HttpResponseExchangeRewards : HttpResponseBase
    {
        //0成功 1格式无效 2该用户已使用过含同类型兑换码 3已兑换该码 4该礼品码过期 5该礼品码不存在
        public ExchangeRewardInfo[] rewards;          //1个或2个奖励
    }
}
