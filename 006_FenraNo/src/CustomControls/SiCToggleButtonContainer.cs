using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Gives each toggle button of a container the ID of its place there.
    /// </summary>
    public static class SiCToggleButtonContainer
    {
        public static readonly DependencyProperty ButtonIdProperty =
            DependencyProperty.RegisterAttached("ButtonId", typeof(int), typeof(SiCToggleButtonContainer), new PropertyMetadata(0));

        public static int GetButtonId(DependencyObject element)
        {
            return (int)element.GetValue(ButtonIdProperty);
        }

        public static void SetButtonId(DependencyObject element, int value)
        {
            element.SetValue(ButtonIdProperty, value);
        }
    }
}
