/*
 * Wraps one enum value for binding, giving it a localized description looked up through a format
 * string and using the value's ToString as its automation id. Changing the format also raises a
 * change for Description, because Description is computed from the format.
 */
using System;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCEnumViewModel<TEnum> : SiCViewModelBase where TEnum : struct
    {
        TEnum _enumValue;
        public TEnum Value
        {
            get { return _enumValue; }
            private set { SetField(ref _enumValue, value); }
        }

        string _descriptionResourceFormat;

        public string DescriptionResourceFormat
        {
            get { return _descriptionResourceFormat; }
            set
            {
                SetField(ref _descriptionResourceFormat, value);
                OnPropertyChanged("Description");
            }
        }

        public virtual string Description
        {
            get 
            {
                // A null format, or one without the "{0}" slot, has nowhere to put the value, so a
                // fixed placeholder text is returned and no resource lookup happens. The default
                // "IDS_{0}" passes the check and is handed to the helper together with Value.
                if ((DescriptionResourceFormat == null) || !DescriptionResourceFormat.Contains("{0}"))
                {
                    return "[...]";
                }

                return SiCSidePanelHelper.GetApplicationStringResource(DescriptionResourceFormat, Value); 
            }
        }

        public string AutomationId
        {
            get { return Value.ToString(); }
        }

        public bool IsEnabled
        {
            get { return true; }
        }

        public SiCEnumViewModel(TEnum enumValue, string descriptionResourceFormat = "IDS_{0}")
        {
            Value = enumValue;
            DescriptionResourceFormat = descriptionResourceFormat;
        }
    }
}
