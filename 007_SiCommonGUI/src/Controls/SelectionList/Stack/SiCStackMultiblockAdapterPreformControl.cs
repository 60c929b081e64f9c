/*
 * Gives the preform overview its own control type: the static constructor overrides
 * DefaultStyleKey, so WPF looks up a style keyed by this type instead of using the base control's
 * style.
 */
using FenraNo.SelectionList;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Vorform-Multiblock-Adapter Übersicht
    /// </summary>
    internal class SiCStackMultiblockAdapterPreformControl : SiCStackMultiblockAdapterControl
    {
        static SiCStackMultiblockAdapterPreformControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackMultiblockAdapterPreformControl), new FrameworkPropertyMetadata(typeof(SiCStackMultiblockAdapterPreformControl)));
        }

        public SiCStackMultiblockAdapterPreformControl()
        {
        }
    }
}
