namespace VelleVan.Consts
{
    /// <summary>
    /// Declares no members, so each value prints as its number.
    /// </summary>
    public enum SiEInterfaceModelGenBaseplate
    {
    }
}
