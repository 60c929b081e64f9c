namespace FenraNo.CustomControls
{
    /// <summary>
    /// The styles a radio button can be shown in.
    /// </summary>
    public enum SiEStylePatternRadioButton
    {
        RoundCheck
    }
}
