/*
 * A step-menu text input that puts each text it sends into its own bindable SearchText property.
 * GetItemDataString always returns an empty string. Once loaded, the control seeds SearchText from
 * the text already in the box.
 */
using System.Windows;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.Controls.Administration
{
    public class SiCActionItemsSearchControl : SiCStepMenuTextInputBase
    {
        static SiCActionItemsSearchControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCActionItemsSearchControl),
                new FrameworkPropertyMetadata(typeof(SiCActionItemsSearchControl)));
        }

        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register("SearchText", typeof(string), typeof(SiCActionItemsSearchControl),
                new FrameworkPropertyMetadata(string.Empty));

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        protected override void SendMessage(string content)
        {
            // SetCurrentValue changes the value without replacing a binding set on SearchText, so
            // a view model bound to it still receives each sent text.
            SetCurrentValue(SearchTextProperty, content);
        }


        protected override string GetItemDataString(bool refreshValueChanged)
        {
            return string.Empty;
        }

        protected override void OnLoaded(object sender, RoutedEventArgs args)
        {
            base.OnLoaded(sender, args);

            // This runs after the base load, so SearchText matches whatever InputText holds at
            // that point.
            SetCurrentValue(SearchTextProperty, InputText);
        }
    }
}
