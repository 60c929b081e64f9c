using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a data grid in the theme's style.
    /// </summary>
    public class SiCDataGrid : System.Windows.Controls.DataGrid
    {
        static SiCDataGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGrid), new FrameworkPropertyMetadata(typeof(SiCDataGrid)));
        }

        /// <summary>
        /// Removes the column that has the name (x:Name) in the grid's name scope, if there is one.
        /// </summary>
        public void RemoveColumn(string name)
        {
            DataGridColumn column = FindName(name) as DataGridColumn;
            if (column != null)
            {
                Columns.Remove(column);
            }
        }

        /// <summary>
        /// Returns the nearest visual parent of type T of the element, or null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child != null ? VisualTreeHelper.GetParent(child) : null;
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
