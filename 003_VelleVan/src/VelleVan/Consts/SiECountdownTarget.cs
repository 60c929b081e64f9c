namespace VelleVan.Consts
{
    /// <summary>
    /// Target of a countdown; the GUI's SiEGUICountdownTarget names the same targets.
    /// </summary>
    public enum SiECountdownTarget
    {
        Default,
        Acq3DScene
    }
}
