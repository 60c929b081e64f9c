using System.Windows;

namespace FenraNo.DotScrollbar
{
    /// <summary>
    /// Matches members FrameworkElement already has, so an element can implement it with no extra
    /// code.
    /// </summary>
    public interface SiIDotPresenterItem
    {
        event RoutedEventHandler Loaded;

        event RoutedEventHandler Unloaded;

        Visibility Visibility { get; }
    }
}
