namespace VelleVan.Consts
{
    /// <summary>
    /// Action of the media player.
    /// </summary>
    public enum SiEMediaPlayerAction
    {
        Ignore,
        Play,
        Pause,
        Stop,
        Record,
        Toggle,
        SnapShot,
        SetAutoStart,
        UnsetAutoStart,
        SetCapture,
        SetView,
        SetOverview,
        ViewMode
    }
}
