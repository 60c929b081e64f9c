namespace FenraNo
{
    /// <summary>
    /// The color schemes a theme can apply.
    /// </summary>
    public enum EColorSchemes
    {
        BlackElegant,
        ETierDental,
        Dark,
        Black,
        SixtyFifty,
        TableVisionEL,
        Mint,
        Default,
        xPSFullTransparentPA
    }
}
