namespace VelleVan.Consts
{
    /// <summary>
    /// Target of the media player; the GUI's SiEGUIMediaPlayerTarget names the same targets.
    /// </summary>
    public enum SiEMediaPlayerTarget
    {
        Default,
        AcqLiveView,
        CrystalLayer
    }
}
