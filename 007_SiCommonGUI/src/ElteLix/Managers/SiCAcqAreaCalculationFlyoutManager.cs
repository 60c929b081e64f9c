/*
 * Holds the state of one flyout (whether it shows, its text and its progress value) in a shared
 * instance created on first access to Instance. Each setter stores the new value and raises
 * PropertyChanged with the property's name only when the value actually differs, so bound views
 * update only on real changes. No constructor is declared, so code can still create separate
 * instances that do not share this state.
 */
using System.ComponentModel;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;


namespace SiCommonGUI.Managers
{
    public class SiCAcqAreaCalculationFlyoutManager : INotifyPropertyChanged
    {
        private static SiCAcqAreaCalculationFlyoutManager _instance;
        public static SiCAcqAreaCalculationFlyoutManager Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new SiCAcqAreaCalculationFlyoutManager();
                }
                return _instance;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _showFlyout;
        public bool ShowFlyout
        {
            get { return _showFlyout; }
            set
            {
                // Assigning the current value again raises no notification.
                if (_showFlyout != value)
                {
                    _showFlyout = value;
                    OnPropertyChanged("ShowFlyout");
                }
            }
        }

        private string _flyouttext;
        public string FlyoutText
        {
            get { return _flyouttext; }
            set
            {
                if (_flyouttext != value)
                {
                    _flyouttext = value;
                    OnPropertyChanged("FlyoutText");
                }
            }
        }
        private double _flyoutProgress;
        public double FlyoutProgress
        {
            get { return _flyoutProgress; }
            set
            {
                // Doubles are compared exactly, so any difference, however small, notifies;
                // because NaN != NaN, assigning NaN notifies every time.
                if (_flyoutProgress != value)
                {
                    _flyoutProgress = value;
                    OnPropertyChanged("FlyoutProgress");
                }
            }
        }
    }
}
