using System;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// The plain list that shows the items of a selection list as icons.
    /// </summary>
    public class SiCIconPresenter : ItemsControl
    {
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
