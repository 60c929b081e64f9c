namespace FenraNo.CustomControls
{
    /// <summary>
    /// An entry of a combo box: the key it stands for and the text it shows.
    /// </summary>
    public class SiCComboBoxKeyValue
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
