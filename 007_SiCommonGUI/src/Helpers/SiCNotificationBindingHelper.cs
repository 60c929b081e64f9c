/*
 * Registers a bool attached property named Workindicator on SiCNotificationBindingHelper, with
 * static Set and Get accessors that store and read it on any UIElement through SetValue and
 * GetValue.
 */
using System.Windows;

namespace SiCommonGUI.Helpers
{
    public class SiCNotificationBindingHelper: FrameworkElement
    {
      
        public static readonly DependencyProperty WorkindicatorProperty =
            DependencyProperty.RegisterAttached("Workindicator", typeof(bool), typeof(SiCNotificationBindingHelper), new FrameworkPropertyMetadata(null));

        public static void SetWorkindicator(UIElement element, bool value)
        {
            element.SetValue(WorkindicatorProperty, value);
        }
        public static bool GetWorkindicator(UIElement element)
        { 
            return (bool)element.GetValue(WorkindicatorProperty);
        }
    }
}
