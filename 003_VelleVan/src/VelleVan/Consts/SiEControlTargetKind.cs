namespace VelleVan.Consts
{
    /// <summary>
    /// Kind of a SiCControlKey; the code names no kind.
    /// </summary>
    public enum SiEControlTargetKind
    {
    }
}
