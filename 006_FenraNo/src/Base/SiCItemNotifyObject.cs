/*
 * Base of the item view models, holding visibility and enabled state that both start true. Each
 * setter acts only on a real change, raising its own event first and PropertyChanged after it.
 * Subclasses hook into both steps through the protected virtual On methods.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FenraNo.Data;

namespace FenraNo.Base
{
    /// <summary>
    /// Base of the item view models: visibility and enabled state with change notification.
    /// </summary>
    public class SiCItemNotifyObject : DependencyObject, SiIChildObject, SiIItemObject
    {
        private bool _isVisible = true;
        private bool _isEnabled = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler IsVisibleChanged;

        public event EventHandler IsEnabledChanged;

        /// <summary>
        /// The list or item that holds this one; set when it is added there.
        /// </summary>
        public object Parent { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // An unchanged value raises nothing, so a handler that sets the same value again
                // does not start another round of notifications.
                if (_isVisible != value)
                {
                    _isVisible = value;
                    OnIsVisibleChanged(EventArgs.Empty);
                    OnPropertyChanged(nameof(IsVisible));
                }
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnIsEnabledChanged(EventArgs.Empty);
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }

        protected virtual void OnIsVisibleChanged(EventArgs e)
        {
            IsVisibleChanged?.Invoke(this, e);
        }

        protected virtual void OnIsEnabledChanged(EventArgs e)
        {
            IsEnabledChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Subclasses call this with the nameof of their own properties, as the selectable item
        /// does for IsSelected, so a rename keeps the name in step.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
