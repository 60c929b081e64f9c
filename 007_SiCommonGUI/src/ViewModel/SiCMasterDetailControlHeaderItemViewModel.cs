/*
 * Abstract base for header items that republishes every dependency property change passed to
 * OnPropertyChanged as a public DependencyPropertyChanged event, after the base class handles it.
 * Description is the one property defined here: a string that defaults to empty.
 */
namespace SiCommonGUI.ViewModel
{
    using System.ComponentModel;
    using System.Windows;

    using VelleVan.Consts;
    using FenraNo.Base;
    using FenraNo.CustomControls;

    public abstract class SiCMasterDetailControlHeaderItemViewModel
        : SiCItemNotifyObject, 
        SiIMasterDetailControlHeaderItem
    {
        /// <summary>
        /// Starts with no subscribers, and RaiseDependencyPropertyChanged treats null as nothing to
        /// call.
        /// </summary>
        public event DependencyPropertyChangedEventHandler DependencyPropertyChanged = null;

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(SiCMasterDetailControlHeaderItem), new FrameworkPropertyMetadata(string.Empty));

        [Browsable(false)]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private void RaiseDependencyPropertyChanged(DependencyProperty property, object oldValue, object newValue)
        {
            // Temporary local variable for thread safety.
            DependencyPropertyChangedEventHandler handler = DependencyPropertyChanged;

            // If any subscribers exist call it.
            if (handler != null)
            {
                // Call the event.
                handler(this, new DependencyPropertyChangedEventArgs(property, oldValue, newValue));
            }
        }

        /// <summary>
        /// The event is raised after base.OnPropertyChanged, so subscribers see the change only
        /// once the base has processed it. They receive the same property, old value and new value.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            RaiseDependencyPropertyChanged(e.Property, e.OldValue, e.NewValue);
        }
    }
}
