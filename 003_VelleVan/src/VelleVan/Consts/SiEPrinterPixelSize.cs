namespace VelleVan.Consts
{
    /// <summary>
    /// 0 is not defined: a milling job has no printer settings.
    /// </summary>
    public enum SiEPrinterPixelSize
    {
        eNotDefined,
        eSPS30um,
        eSPS50um,
        eSPS70um,
        Pixel30 = eSPS30um,
        Pixel50 = eSPS50um,
        Pixel70 = eSPS70um
    }
}
