namespace VelleVan.Consts
{
    /// <summary>
    /// Button of the progress bar that the user pressed.
    /// </summary>
    public enum SiEProgressBarUserAction
    {
        Ok,
        Cancel
    }
}
