namespace SiCommonGUI.Controls.Acquire
{
    public class SiCAcquireDisplay
    {
    }
}
