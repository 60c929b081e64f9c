namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// One message of an action item.
    /// </summary>
    public class SiCActionItemMessageViewModel
    {
        public string Message { get; set; }
    }
}
