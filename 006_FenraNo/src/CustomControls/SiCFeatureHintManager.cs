using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Knows the feature hints that are loaded, opens and closes them by ID and tells its
    /// listeners when a hint is to open or was closed by the user. It also holds the state of the
    /// context bar button that switches the hints on and off.
    /// </summary>
    public class SiCFeatureHintManager : INotifyPropertyChanged
    {
        private static SiCFeatureHintManager s_instance;

        private readonly List<SiCFeatureHint> _hints = new List<SiCFeatureHint>();
        private bool _isFeatureHintsButtonChecked;
        private bool _areFeatureHintsAvailable;
        private ICommand _toggleFeatureHintsCommand;

        public static SiCFeatureHintManager Instance
        {
            get
            {
                s_instance = s_instance ?? new SiCFeatureHintManager();
                return s_instance;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with the hint as sender when the hint is to open.
        /// </summary>
        public event EventHandler OpenFeatureHint;

        /// <summary>
        /// Raised with the hint as sender when the user closed the hint.
        /// </summary>
        public event EventHandler CloseFeatureHint;

        public bool IsFeatureHintsButtonChecked
        {
            get { return _isFeatureHintsButtonChecked; }
            set
            {
                _isFeatureHintsButtonChecked = value;
                OnPropertyChanged(nameof(IsFeatureHintsButtonChecked));
            }
        }

        public bool AreFeatureHintsAvailable
        {
            get { return _areFeatureHintsAvailable; }
            set
            {
                _areFeatureHintsAvailable = value;
                OnPropertyChanged(nameof(AreFeatureHintsAvailable));
            }
        }

        public ICommand ToggleFeatureHintsCommand
        {
            get { return _toggleFeatureHintsCommand; }
            set
            {
                _toggleFeatureHintsCommand = value;
                OnPropertyChanged(nameof(ToggleFeatureHintsCommand));
            }
        }

        public void Register(SiCFeatureHint hint)
        {
            if (!_hints.Contains(hint))
            {
                _hints.Add(hint);
            }
        }

        public void Unregister(SiCFeatureHint hint)
        {
            _hints.Remove(hint);
        }

        /// <summary>
        /// Opens the hint of the ID and returns it, or null if no hint of that ID is loaded. A
        /// hint's ID may carry a suffix after the ID the core knows ("ID_suffix").
        /// </summary>
        public SiCFeatureHint OpenHint(string id)
        {
            SiCFeatureHint hint = FindHint(id);
            if (hint != null)
            {
                OpenFeatureHint?.Invoke(hint, EventArgs.Empty);
            }
            return hint;
        }

        public void CloseHint(string id)
        {
            SiCFeatureHint hint = FindHint(id);
            if (hint != null)
            {
                Close(hint);
            }
        }

        public void CloseAllVisibleHints()
        {
            foreach (SiCFeatureHint hint in _hints.Where(h => h.Popup.IsOpen).ToList())
            {
                Close(hint);
            }
        }

        /// <summary>
        /// True if the loaded hint of the ID is decoupled from the user's hint settings.
        /// </summary>
        public bool IsDecoupled(string id)
        {
            SiCFeatureHint hint = FindHint(id);
            return hint != null && hint.IsDecoupled;
        }

        /// <summary>
        /// The button stays checked while any hint is active.
        /// </summary>
        public void UpdateFeatureHintContextBarbutton()
        {
            IsFeatureHintsButtonChecked = _hints.Any(h => h.Popup.IsActive);
        }

        /// <summary>
        /// Closes the hint and tells the listeners that the user closed it.
        /// </summary>
        public void OnCloseFeatureHint(SiCFeatureHint hint)
        {
            Close(hint);
            CloseFeatureHint?.Invoke(hint, EventArgs.Empty);
        }

        private SiCFeatureHint FindHint(string id)
        {
            return _hints.FirstOrDefault(h => h.ID == id) ?? _hints.FirstOrDefault(h => h.ID.StartsWith(id + "_"));
        }

        private static void Close(SiCFeatureHint hint)
        {
            hint.Popup.IsOpen = false;
            hint.Popup.IsActive = false;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
