/*
 * A WPF Button with a boolean IsActiveTab dependency property that drives its visual state. Each
 * change of the property moves the button to "Active" when it is set. When it is cleared, the
 * button moves to "Normal" or "Disabled" depending on IsEnabled. The property's metadata also
 * marks it as affecting the parent's arrange, so toggling it re-lays out the containing panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    public class SiCArrowTabButtonControl : Button
    {
        /// <summary>
        /// Metadata is built in the static constructor and kept here as a public, writable static
        /// so it exists before the property is registered with it.
        /// </summary>
        public static FrameworkPropertyMetadata IsActiveTabFpm;
        public static readonly DependencyProperty IsActiveTabProperty;

        public bool IsActiveTab
        {
            get => (bool)GetValue(IsActiveTabProperty);
            set => SetValue(IsActiveTabProperty, value);
        }

        static SiCArrowTabButtonControl()
        {
            // Default false, parent re-arrange on change, change callback, no coercion, animation
            // allowed, default update trigger PropertyChanged.
            IsActiveTabFpm = new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.AffectsParentArrange,
                IsActiveTabChangedCallback, null, false,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);

            IsActiveTabProperty = DependencyProperty.Register("IsActiveTab", typeof(bool),
                typeof(SiCArrowTabButtonControl), IsActiveTabFpm);
        }

        public SiCArrowTabButtonControl()
        {
        }

        private static void IsActiveTabChangedCallback(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            SiCArrowTabButtonControl sender = (SiCArrowTabButtonControl)obj;

            // Runs only when IsActiveTab changes, so an IsEnabled change on its own does not
            // re-pick Normal or Disabled here.
            if (sender.IsActiveTab)
            {
                VisualStateManager.GoToState(sender,
                    "Active",
                    true);
            }
            else
            {
                if (sender.IsEnabled)
                {
                    VisualStateManager.GoToState(sender,
                        "Normal",
                        true);
                }
                else
                {
                    VisualStateManager.GoToState(sender,
                        "Disabled",
                        true);
                }
            }
        }
    }
}
