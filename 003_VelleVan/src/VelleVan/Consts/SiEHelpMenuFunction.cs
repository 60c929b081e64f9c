namespace VelleVan.Consts
{
    /// <summary>
    /// Function of the help menu.
    /// </summary>
    public enum SiEHelpMenuFunction
    {
        eHMF_Close,
        eHelpClose = eHMF_Close
    }
}
