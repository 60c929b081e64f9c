/*
 * Exposes the view element created by a view model.
 */
namespace SiCommonGUI.ViewModel
{
    using System.Windows;

    public interface SiIViewModelFirst
    {
        FrameworkElement ViewControl { get; }
    }
}
