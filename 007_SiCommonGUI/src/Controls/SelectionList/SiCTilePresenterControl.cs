namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCTilePresenterControl
    {
    }
}
