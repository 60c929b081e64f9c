/*
 * Defines an ItemsControl subclass that adds only a bool dependency property, defaulting to false.
 * Its static constructor registers that property and overrides the default style key, so the theme
 * style keyed on this type is applied instead of ItemsControl's.
 */
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCOrderSelectionCaseControl : ItemsControl
    {
        #region static members

        static SiCOrderSelectionCaseControl()
        {
            InsufficentSpaceProperty = DependencyProperty.Register(nameof(InsufficentSpace), typeof(bool),
                typeof(SiCOrderSelectionCaseControl), new FrameworkPropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCOrderSelectionCaseControl), new FrameworkPropertyMetadata(typeof(SiCOrderSelectionCaseControl)));
        }

        #endregion

        #region DependencyProperties

        public static readonly DependencyProperty InsufficentSpaceProperty;

        public bool InsufficentSpace
        {
            get => (bool)GetValue(InsufficentSpaceProperty);
            set => SetValue(InsufficentSpaceProperty, value);
        }

        #endregion

    }
}
