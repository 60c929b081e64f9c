/*
 * Thirteen actions numbered 0 to 12; ViewMode is the default, and Ignore is 12.
 */
namespace VelleVan.Consts
{
    public enum SiEMediaPlayerAction
    {
        ViewMode,
        SnapShot,
        Pause,
        Play,
        Record,
        Toggle,
        Stop,
        SetCapture,
        SetOverview,
        SetView,
        SetAutoStart,
        UnsetAutoStart,
        Ignore
    }
}
