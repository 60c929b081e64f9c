namespace FenraNo
{
    /// <summary>
    /// Extension methods for strings.
    /// </summary>
    public static class SiCStringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
