namespace SiCommonGUI.Controls
{
    public class SiCCrystalOptionDrawerControl
    {
    }
}
