/*
 * Holds the state that a progress bar view binds to: a value range, the current value, caption,
 * info and percentage text, an icon, and visibility flags for OK and Cancel buttons. Each setter
 * stores a changed value and raises PropertyChanged through OnPropertyChanged, while an equal
 * value raises nothing. Setting CurrentValue is the only path that recomputes PercentageText. When
 * CurrentValue reaches MaxValue exactly, it also asks WPF to re-evaluate command CanExecute
 * states. Set MinValue and MaxValue before CurrentValue, because changing the range alone does not
 * refresh the percentage.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.CrystalLayer
{
    public class SiCCrystalLayerProgressBarViewModel : INotifyPropertyChanged
    {
        private double _maxValue;
        private double _minValue;
        private double _currentValue;
        private string _captionText;
        private string _infoText;        
        private string _percentageText;
        private string _iconText;
        private ImageSource _iconSource;
        private bool _isIndeterminate;

        private bool _okButtonIsVisible;
        private bool _cancelButtonIsVisible;

        private bool _iconIsVisible;
        public bool IconIsVisible
        {
            get => _iconIsVisible;
            set
            {
                if(_iconIsVisible != value)
                {
                    _iconIsVisible = value;
                    OnPropertyChanged(nameof(IconIsVisible));
                }
            }
        }
        public bool OkButtonIsVisible
        {
            get => _okButtonIsVisible;
            set
            {
                if (_okButtonIsVisible != value)
                {
                    _okButtonIsVisible = value;
                    OnPropertyChanged(nameof(OkButtonIsVisible));
                }
            }
        }

        public bool CancelButtonIsVisible
        {
            get => _cancelButtonIsVisible;
            set
            {
                if (_cancelButtonIsVisible != value)
                {
                    _cancelButtonIsVisible = value;
                    OnPropertyChanged(nameof(CancelButtonIsVisible));
                }
            }
        }

        public double MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    OnPropertyChanged(nameof(MaxValue));
                }
            }
        }
        public double MinValue
        {
            get => _minValue;
            set
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    OnPropertyChanged(nameof(MinValue));
                }
            }
        }
        /// <summary>
        /// PercentageText is refreshed before CurrentValue is announced, so a listener reacting to
        /// CurrentValue already sees the matching text.
        /// </summary>
        public double CurrentValue
        {
            get => _currentValue;
            set
            {
                if (_currentValue != value)
                {
                    _currentValue = value;
                    UpdatePercentageText();
                    OnPropertyChanged(nameof(CurrentValue));
                    // This is an exact double comparison, so only a value equal to MaxValue
                    // triggers the requery; for example, 99.999 against a maximum of 100 does not.
                    // InvalidateRequerySuggested makes WPF re-query CanExecute on its commands.
                    if (_currentValue == _maxValue)
                    {
                        CommandManager.InvalidateRequerySuggested();
                    }
                }
            }
        }
        public string CaptionText
        {
            get => _captionText;
            set
            {
                // If the stored text is null, the value is always assigned and PropertyChanged
                // raised, even when the new value is also null. A null value against non-null text
                // makes Equals return false, so null is stored and announced.
                if (_captionText == null || !_captionText.Equals(value))
                {
                    _captionText = value;
                    OnPropertyChanged(nameof(CaptionText));
                }
            }
        }
        public string InfoText
        {
            get => _infoText;
            set
            {
                if (_infoText == null || !_infoText.Equals(value))
                {
                    _infoText = value;
                    OnPropertyChanged(nameof(InfoText));
                }
            }
        }

        public string PercentageText
        {
            get => _percentageText;
            set
            {
                if(_percentageText == null || !_percentageText.Equals(value))
                {
                    _percentageText = value;
                    OnPropertyChanged(nameof(PercentageText));
                }
            }
        }

        public string IconText
        {
            get => _iconText;
            set
            {
                if(_iconText == null || !_iconText.Equals(value))
                {
                    _iconText = value;
                    OnPropertyChanged(nameof(IconText));
                }
            }
        }

        public ImageSource IconSource
        {
            get => _iconSource;
            set
            {
                if(_iconSource != value)
                {
                    _iconSource = value;
                    OnPropertyChanged(nameof(IconSource));
                }
            }
        }
        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set
            {
                if (_isIndeterminate != value)
                {
                    _isIndeterminate = value;
                    OnPropertyChanged(nameof(IsIndeterminate));
                }
            }
        }

        /// <summary>
        /// Starts with an empty 0..0 range, empty texts and no icon image, with the icon and both
        /// buttons visible. PercentageText stays empty until CurrentValue first changes.
        /// </summary>
        public SiCCrystalLayerProgressBarViewModel()
        {
            _maxValue = 0;
            _minValue = 0;
            _currentValue = 0;
            _captionText = String.Empty;
            _infoText = String.Empty;
            _percentageText = String.Empty;
            _iconText = String.Empty;
            _iconSource = null;
            _isIndeterminate = false;
            _okButtonIsVisible = true;
            _cancelButtonIsVisible = true;
            _iconIsVisible = true;
        }

        private void UpdatePercentageText()
        {
            // The percentage is (CurrentValue - MinValue) divided by one percent of the range; for
            // example, min 0, max 200 and current 50 give 50 / 2 = 25, shown as "25 %". A zero
            // range yields 0 instead of dividing by zero. Math.Round rounds halves to even, so
            // 12.5 shows as 12. Values outside the range are not clamped and give results below 0
            // or above 100.
            double range = MaxValue - MinValue;
            int currentPercentage = range == 0 ? 0 : Convert.ToInt32(Math.Round((CurrentValue - MinValue) / (range * 0.01)));
            PercentageText = String.Format("{0} %", currentPercentage);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the null-conditional call, so having no
        /// subscribers is a no-op and a handler removed in between does not cause a call on null.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
