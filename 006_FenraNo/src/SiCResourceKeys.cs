using System.Windows;

namespace FenraNo
{
    /// <summary>
    /// The keys of the resources that the themes define and the program may replace.
    /// </summary>
    public static class SiCResourceKeys
    {
        /// <summary>
        /// The brush of the tool controls' background.
        /// </summary>
        public static readonly ComponentResourceKey ToolControlBackgroundResourceKey = new ComponentResourceKey(typeof(SiCResourceKeys), "ToolControlBackground");
    }
}
