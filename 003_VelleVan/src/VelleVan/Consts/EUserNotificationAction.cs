/*
 * Six actions, numbered 0 to 5 in order; ACTION_ACQ is 0, the default.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationAction
    {
        ACTION_ACQ,
        ACTION_ASYNC_POST,
        ACTION_ASYNC_CONFIRMATION,
        NOTIFY_SYNC,
        NOTIFY_ASYNC_START,
        NOTIFY_ASYNC_END
    }
}
