namespace VelleVan.Consts
{
    /// <summary>
    /// Icon of the progress bar (resource IDI_ and the name); Ignore keeps the current one.
    /// </summary>
    public enum SiEProgressBarIcon
    {
        Ignore
    }
}
