/*
 * Event names numbered from zero in written order; CLICK_COUNT is the event whose click target
 * ClickCountType names.
 */
namespace GameMessages
{
    public enum Event
    {
        LOGIN,
        LOGIN_TIME_CONSUMING,
        LOAD_LOBBY_SCENE,
        CLICK_COUNT,
        WITNESS,
        JOIN_ROOM,
        CHECK_PHP_NET_ERROR,
        CHECK_LOGIN_PHP_NET_ERROR,
        CHECK_PING_GLOBAL_ACCELERATION,
        NET_DELAY,
        UDP_INVALID,
        LOW_FPS,
        IOS_APPSTORE_SOURCE,
        FX_CLICKTYPE_AD_WEEKEND_BUTTON,
    }
}
