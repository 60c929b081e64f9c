namespace VelleVan.Consts
{
    /// <summary>
    /// The bur set selected on a side of a bur button; NoBur is the unselected default.
    /// </summary>
    public enum SiEMillAvailableBur
    {
        NoBur
    }
}
