namespace FenraNo.CustomControls
{
    /// <summary>
    /// How a <see cref="SiCMandatoryIndicator"/> is drawn.
    /// </summary>
    public enum SiEMandatoryIndicatorType
    {
        Bar
    }
}
