using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using FenraNo.Base;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// The part of a step menu item that does not depend on its function type: its group and the
    /// data the host sends with it. Data is a dependency property, so a control can follow its
    /// changes on one item.
    /// </summary>
    public class SiCStepMenuItemProxy : SiCSelectableItemNotifyObject
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(SiCStepMenuItemProxy), new PropertyMetadata(null, OnDataChanged));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        private string _group;

        public string Group
        {
            get { return _group; }
            set { Set(ref _group, value, nameof(Group)); }
        }

        private string _extraData;

        public string ExtraData
        {
            get { return _extraData; }
            set { Set(ref _extraData, value, nameof(ExtraData)); }
        }

        private ExpandoObject _exData;

        public ExpandoObject ExData
        {
            get { return _exData; }
            set { Set(ref _exData, value, nameof(ExData)); }
        }

        protected void Set<TValue>(ref TValue field, TValue value, string propertyName)
        {
            if (!EqualityComparer<TValue>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCStepMenuItemProxy)d).OnPropertyChanged(nameof(Data));
        }
    }
}
