/*
 * Declares a WPF control with no logic of its own, whose appearance comes from a type-keyed
 * default style.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Help
{
    /// <summary>
    /// SiCHelpControl
    /// </summary>
    public class SiCHelpControl : Control
    {
        #region Constructor

        static SiCHelpControl()
        {
            // Without this override, WPF would apply the base Control style instead of this type's
            // theme template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCHelpControl), new FrameworkPropertyMetadata(typeof(SiCHelpControl)));
        }

        #endregion //Constructor
    }
}
