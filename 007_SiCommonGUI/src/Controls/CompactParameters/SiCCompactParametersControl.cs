namespace SiCommonGUI.Controls.CompactParameters
{
    public class SiCCompactParametersControl
    {
    }
}
