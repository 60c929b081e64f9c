namespace FenraNo.CustomControls.Shapes
{
    /// <summary>
    /// The direction in which a separator's shape is filled.
    /// </summary>
    public enum SiESeparatorFillStrategy
    {
        RightToLeft
    }
}
