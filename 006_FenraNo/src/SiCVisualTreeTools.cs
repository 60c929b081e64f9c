using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace FenraNo
{
    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class SiCVisualTreeTools
    {
        /// <summary>
        /// The direct visual children of <paramref name="parent"/>.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            int count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for (int i = 0; i < count; i++)
            {
                yield return VisualTreeHelper.GetChild(parent, i);
            }
        }

        /// <summary>
        /// All visual descendants of <paramref name="parent"/>, each before its own children.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildrenRecursive(DependencyObject parent)
        {
            foreach (DependencyObject child in GetChildren(parent))
            {
                yield return child;
                foreach (DependencyObject descendant in GetChildrenRecursive(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The descendants of <paramref name="parent"/> that are a <paramref name="type"/>.
        /// </summary>
        public static IEnumerable<DependencyObject> FindChildren(DependencyObject parent, Type type)
        {
            return GetChildrenRecursive(parent).Where(type.IsInstanceOfType);
        }

        /// <summary>
        /// The first descendant that is a <paramref name="type"/>, or null.
        /// </summary>
        public static DependencyObject FindChild(DependencyObject parent, Type type)
        {
            return FindChildren(parent, type).FirstOrDefault();
        }

        /// <summary>
        /// The first descendant named <paramref name="name"/>, or null.
        /// </summary>
        public static DependencyObject FindChild(DependencyObject parent, string name)
        {
            return GetChildrenRecursive(parent).FirstOrDefault(child => (child as FrameworkElement)?.Name == name);
        }

        /// <summary>
        /// The first descendant that is a <typeparamref name="T"/> and, when a name is given, has
        /// that name; or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string name = null) where T : DependencyObject
        {
            return GetChildrenRecursive(parent).OfType<T>().FirstOrDefault(child => name == null || (child as FrameworkElement)?.Name == name);
        }

        /// <summary>
        /// The nearest ancestor that is a <paramref name="type"/> (<paramref name="child"/> itself
        /// too, with <paramref name="includeSelf"/>); or null. Where the visual tree ends the
        /// logical tree is followed, e.g. out of a popup.
        /// </summary>
        public static DependencyObject FindParent(DependencyObject child, Type type, bool includeSelf)
        {
            DependencyObject current = includeSelf ? child : GetParent(child);
            while (current != null && !type.IsInstanceOfType(current))
            {
                current = GetParent(current);
            }
            return current;
        }

        public static T FindParent<T>(DependencyObject child, bool includeSelf = false) where T : DependencyObject
        {
            return (T)FindParent(child, typeof(T), includeSelf);
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }
            DependencyObject parent = child is Visual || child is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(child) : null;
            return parent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
