namespace FenraNo
{
    /// <summary>
    /// Constants shared by the controls.
    /// </summary>
    public static class SiConstants
    {
        /// <summary>
        /// The designer category of the controls' own properties.
        /// </summary>
        public const string EvvovikCategoryName = "Evvovik";
    }
}
