namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCIconPresenterButton
    {
    }
}
