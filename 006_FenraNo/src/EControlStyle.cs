namespace FenraNo
{
    /// <summary>
    /// The control styles a theme can apply.
    /// </summary>
    public enum EControlStyle
    {
        MOVREI,
        Fluent
    }
}
