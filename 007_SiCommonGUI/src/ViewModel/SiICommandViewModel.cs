/*
 * Internal contract for view models that register and unregister command bindings on an element.
 */
namespace SiCommonGUI.ViewModel
{
    using System.Windows;

    internal interface SiICommandViewModel
    {
        void RegisterCommandBindings(UIElement sender);

        void UnregisterCommandBindings(UIElement sender);
    }
}
