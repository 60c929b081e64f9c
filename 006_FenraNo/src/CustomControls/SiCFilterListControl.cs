using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Filter of a list by a list of values that can be picked; tells when its values change.
    /// </summary>
    public class SiCFilterListControl : ItemsControl
    {
        static SiCFilterListControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFilterListControl), new FrameworkPropertyMetadata(typeof(SiCFilterListControl)));
        }

        public event EventHandler<NotifyCollectionChangedEventArgs> FilterListItemsChanged;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            FilterListItemsChanged?.Invoke(this, e);
        }
    }
}
