namespace SiCommonGUI.Controls.Legend;

public enum SiELegendStyles
{
    /// <summary>
    /// LegendStyleLittle is 0 and so is the value of an unset field.
    /// </summary>
    LegendStyleLittle,
    LegendStyleLarge,
    LegendStyleExternalImage,
    /// <summary>
    /// The one style of the moving legend bubble.
    /// </summary>
    LegendStyle
}
