/*
 * Player public view variants: None is 0, then three more numbered 1 to 3.
 */
namespace GameMessages
{
    public enum OpenPlayerPublicType
    {
        None,
        ChatStatusTips,
        FlowerStatusTip,
        SendFlower,
    }
}
