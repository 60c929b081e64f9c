namespace VelleVan.Consts
{
    /// <summary>
    /// Strings with a fixed meaning in the data that the core and the GUI exchange: the ignore
    /// marker ("not sent": the receiver keeps its current text), the separator of nested group
    /// IDs and the control sequence that ends the shown part of a text.
    /// </summary>
    public static class SiSStringTemplates
    {
        private const string Ignore = "#IGNORE#";
        private const string GroupIdSeparator = "|";
        private const string ControlSequence = "#CTRL#";

        public static string GetIgnore()
        {
            return Ignore;
        }

        public static bool IsIgnore(this string text)
        {
            return text == Ignore;
        }

        public static string GetGroupIdSeparator()
        {
            return GroupIdSeparator;
        }

        public static string GetControlSequence()
        {
            return ControlSequence;
        }
    }
}
