/*
 * Base for tooth and smarty view models: holds enabled, hover and tooltip state and raises
 * PropertyChanged for each change, which lets bindings refresh derived getters.
 */
using System;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
    /// <summary>
    /// Tooltip payload pairing a restoration id with a tooth number.
    /// </summary>
    public class ToothAndRestorationData
    {
        public string RestorationID { get; set; }
        public int ToothNumber { get; set; }
    }
    public abstract class SiCToothSelectorElementRepresentationBase :
        INotifyPropertyChanged,
        ICloneable
    {
        public string RestorationElementId { get; set; }
        private bool _isEnabled = true;

        public SiCToothSelectorElementRepresentationBase()
        {
            // Each element starts with its own empty tooltip data object rather than null.
            _tooltipData = new ToothAndRestorationData();
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value == _isEnabled)
                    return;

                _isEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsEnabled"));
            }
        }

        private bool _isMouseOver;
        public bool IsMouseOver
        {
            get { return _isMouseOver; }

            set
            {
                if (value == _isMouseOver)
                    return;

                _isMouseOver = value;
                // An empty property name tells listeners that all properties changed, so getters
                // in derived classes that depend on IsMouseOver are re-read too.
                OnPropertyChanged(new PropertyChangedEventArgs(""));
            }
        }

        public ToothAndRestorationData TooltipData
        {
            get
            {
                return _tooltipData;
            }
            set
            {
                _tooltipData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TooltipData"));               
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
                handler(this, e);
        }

        // ReSharper disable once InconsistentNaming
        private ToothAndRestorationData _tooltipData;


        public object Clone()
        {
            // Shallow copy: the clone shares the same TooltipData object, reference-typed values
            // such as a tooth's RestorationInformations list, and the PropertyChanged subscribers
            // of the original.
            return MemberwiseClone();
        }

    }
}
