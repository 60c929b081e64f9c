using System.Text.RegularExpressions;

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

        /// <summary>
        /// True if the text holds a format item such as {0} or {1:N2}, so that string.Format puts
        /// an argument into it; escaped braces ({{0}}) are no format item.
        /// </summary>
        public static bool ContainsPlaceholders(this string value)
        {
            return value != null && Regex.IsMatch(value.Replace("{{", string.Empty).Replace("}}", string.Empty), @"\{\d+(,-?\d+)?(:[^{}]*)?\}");
        }
    }
}
