/*
 * Internal contract for attaching command bindings to a UI element and detaching them.
 */
using System.Windows;

namespace SiCommonGUI.ViewModel
{
    internal interface SiICommandViewModel
    {
        void RegisterCommandBindings(UIElement sender);
        void UnregisterCommandBindings(UIElement sender);
    }
}
