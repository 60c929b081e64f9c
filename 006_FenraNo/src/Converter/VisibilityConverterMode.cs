namespace FenraNo.Converter
{
    /// <summary>
    /// How <see cref="SiCUniversalVisibilityConverterExtension"/> turns a bool into a visibility.
    /// </summary>
    public enum VisibilityConverterMode
    {
        /// <summary>
        /// True shows, false hides but keeps the space.
        /// </summary>
        eHiddenIfFalse,

        /// <summary>
        /// Checked (true) shows, anything else collapses; back, shown is checked.
        /// </summary>
        eCheckedIsTrueElseFalse
    }
}
