using System;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// The plain list that shows the items of a selection list as icons.
    /// </summary>
    public class SiCIconPresenter : ItemsControl
    {
        public SiCIconPresenter()
        {
            Loaded += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The type of the containers the list wants for its items; null for the default ones.
        /// </summary>
        public Type ContainerType
        {
            get { return null; }
        }

        /// <summary>
        /// Whether the list is pinned to the crystal layer.
        /// </summary>
        public virtual bool ShowOnCrystalLayer()
        {
            return true;
        }
    }
}
