using System;

namespace FenraNo.Base
{
    /// <summary>
    /// Item view model that can be selected.
    /// </summary>
    public class SiCSelectableItemNotifyObject : SiCItemNotifyObject, SiISelectable
    {
        private bool _isSelected;

        public event EventHandler IsSelectedChanged;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged(EventArgs.Empty);
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        /// <summary>
        /// Identifies the item among its siblings; the item itself unless a subclass names a key.
        /// </summary>
        public virtual object ItemKey
        {
            get { return this; }
        }

        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }
    }
}
