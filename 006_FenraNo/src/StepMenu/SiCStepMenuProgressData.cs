/*
 * Carries the values of the step menu's progress popup as properties that report each change
 * through INotifyPropertyChanged. It implements that interface itself: its own Set raises
 * PropertyChanged only when the new value differs by EqualityComparer<TValue>.Default and a
 * handler is attached. Nothing here computes or links values: Progress, Min and Sec are stored as
 * given, and the popup and its hint icon addon stay hidden until a caller sets their Visibility.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// What the progress popup of the step menu shows: the progress of a running step (for
    /// example heating, with its time left), a hint with its icon and the popup's button.
    /// </summary>
    public class SiCStepMenuProgressData : INotifyPropertyChanged
    {
        /// <summary>
        /// The popup and the hint icon addon start collapsed; the other fields start at their
        /// type's default, so HintIconAddonAlignment starts at Top.
        /// </summary>
        private Visibility _visibility = Visibility.Collapsed;
        private bool _isProgressHintVisible;
        private SiEMenuItemStatebarHint _progressHintKey;
        private SiEMenuItemStatebarHintIcon _progressHintIconKey;
        private Visibility _hintIconAddonVisibility = Visibility.Collapsed;
        private VerticalAlignment _hintIconAddonAlignment;
        private bool _isDoubleClickMode;
        private string _buttonText;
        private SiCMenuKey _menuKey;
        private string _description;
        private bool _isHeating;
        private int _min;
        private int _sec;
        /// <summary>
        /// Progress is a plain double with no bound or scale applied here, and Min and Sec bear no
        /// relation to it.
        /// </summary>
        private double _progress;
        private string _iconKey;

        /// <summary>
        /// PropertyChanged is raised on whatever thread calls the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value, nameof(Visibility)); }
        }

        public bool IsProgressHintVisible
        {
            get { return _isProgressHintVisible; }
            set { Set(ref _isProgressHintVisible, value, nameof(IsProgressHintVisible)); }
        }

        public SiEMenuItemStatebarHint ProgressHintKey
        {
            get { return _progressHintKey; }
            set { Set(ref _progressHintKey, value, nameof(ProgressHintKey)); }
        }

        public SiEMenuItemStatebarHintIcon ProgressHintIconKey
        {
            get { return _progressHintIconKey; }
            set { Set(ref _progressHintIconKey, value, nameof(ProgressHintIconKey)); }
        }

        public Visibility HintIconAddonVisibility
        {
            get { return _hintIconAddonVisibility; }
            set { Set(ref _hintIconAddonVisibility, value, nameof(HintIconAddonVisibility)); }
        }

        public VerticalAlignment HintIconAddonAlignment
        {
            get { return _hintIconAddonAlignment; }
            set { Set(ref _hintIconAddonAlignment, value, nameof(HintIconAddonAlignment)); }
        }

        public bool IsDoubleClickMode
        {
            get { return _isDoubleClickMode; }
            set { Set(ref _isDoubleClickMode, value, nameof(IsDoubleClickMode)); }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set { Set(ref _buttonText, value, nameof(ButtonText)); }
        }

        /// <summary>
        /// The menu of the item whose progress is shown.
        /// </summary>
        public SiCMenuKey MenuKey
        {
            get { return _menuKey; }
            set { Set(ref _menuKey, value, nameof(MenuKey)); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value, nameof(Description)); }
        }

        public bool IsHeating
        {
            get { return _isHeating; }
            set { Set(ref _isHeating, value, nameof(IsHeating)); }
        }

        public int Min
        {
            get { return _min; }
            set { Set(ref _min, value, nameof(Min)); }
        }

        public int Sec
        {
            get { return _sec; }
            set { Set(ref _sec, value, nameof(Sec)); }
        }

        public double Progress
        {
            get { return _progress; }
            set { Set(ref _progress, value, nameof(Progress)); }
        }

        public string IconKey
        {
            get { return _iconKey; }
            set { Set(ref _iconKey, value, nameof(IconKey)); }
        }

        /// <summary>
        /// The event is read once by the null-conditional call, so a handler removed between the
        /// check and the call causes no null reference; with no handler attached the value is still
        /// stored.
        /// </summary>
        private void Set<TValue>(ref TValue field, TValue value, string propertyName)
        {
            if (!EqualityComparer<TValue>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
