namespace VelleVan.Consts
{
    /// <summary>
    /// Target of the help data.
    /// </summary>
    public enum SiEHelpTarget
    {
        HELPBAR,
        QUICKHELP,
        HELPTARGET_HELP_BAR = HELPBAR,
        HELPTARGET_QUICK_HELP = QUICKHELP
    }
}
