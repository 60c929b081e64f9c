using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// A confirm button of a dynamic confirm step menu: its text and icon, and whether it is
    /// shown and enabled. Each button gets an ID of its own.
    /// </summary>
    public class SiCDynamicConfirmButtonInformation : INotifyPropertyChanged
    {
        private string _text;
        private ImageSource _icon;
        private bool _isEnabled = true;
        private bool _isVisible = true;

        public SiCDynamicConfirmButtonInformation(string text, ImageSource icon)
        {
            ID = Guid.NewGuid().ToString();
            _text = text;
            _icon = icon;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string ID { get; private set; }

        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value, nameof(Text)); }
        }

        public ImageSource Icon
        {
            get { return _icon; }
            set { Set(ref _icon, value, nameof(Icon)); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value, nameof(IsEnabled)); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(ref _isVisible, value, nameof(IsVisible)); }
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
