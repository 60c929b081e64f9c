using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace FenraNo
{
    /// <summary>
    /// Walks the logical tree.
    /// </summary>
    public static class SiCLogicalTreeTools
    {
        /// <summary>
        /// All logical descendants of <paramref name="parent"/> that are a
        /// <typeparamref name="T"/>.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is T match)
                {
                    yield return match;
                }
                foreach (T descendant in FindChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
