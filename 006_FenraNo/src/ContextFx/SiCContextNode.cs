using System.ComponentModel;

namespace FenraNo.ContextFx
{
    /// <summary>
    /// What a context group shows at one anchor.
    /// </summary>
    public abstract class SiCContextNode : INotifyPropertyChanged
    {
        private bool _isViewSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public SiIContextAnchor Anchor { get; internal set; }

        /// <summary>
        /// Whether this node is the one its group shows.
        /// </summary>
        public bool IsViewSelected
        {
            get { return _isViewSelected; }
            internal set
            {
                if (_isViewSelected != value)
                {
                    _isViewSelected = value;
                    OnPropertyChanged(nameof(IsViewSelected));
                }
            }
        }

        /// <summary>
        /// Whether <paramref name="identifier"/> belongs at this node's anchor.
        /// </summary>
        public virtual bool IsMatch(object identifier)
        {
            return Anchor != null && Anchor.IsKeyMatches(identifier, false);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
