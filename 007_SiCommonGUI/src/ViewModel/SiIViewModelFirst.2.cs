/*
 * Contract through which a view model exposes its view as a FrameworkElement.
 */
using System.Windows;

namespace SiCommonGUI.ViewModel
{
    public interface SiIViewModelFirst
    {
        FrameworkElement ViewControl { get; }
    }
}
