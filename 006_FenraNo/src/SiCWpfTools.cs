using System.ComponentModel;
using System.Windows;

namespace FenraNo
{
    /// <summary>
    /// Small helpers around WPF objects.
    /// </summary>
    public static class SiCWpfTools
    {
        /// <summary>
        /// The dependency property named <paramref name="name"/> of <paramref name="obj"/>'s type,
        /// or null if it has none.
        /// </summary>
        public static DependencyProperty GetProperty(DependencyObject obj, string name)
        {
            return DependencyPropertyDescriptor.FromName(name, obj.GetType(), obj.GetType())?.DependencyProperty;
        }

        /// <summary>
        /// The DataContext of <paramref name="obj"/>; an object without one gives null, or, with
        /// <paramref name="searchParents"/>, the DataContext of its nearest ancestor that has one.
        /// </summary>
        public static object GetDataContext(this DependencyObject obj, bool searchParents)
        {
            while (obj != null)
            {
                if (obj is FrameworkElement element)
                {
                    return element.DataContext;
                }
                if (obj is FrameworkContentElement contentElement)
                {
                    return contentElement.DataContext;
                }
                obj = searchParents ? LogicalTreeHelper.GetParent(obj) : null;
            }
            return null;
        }
    }
}
