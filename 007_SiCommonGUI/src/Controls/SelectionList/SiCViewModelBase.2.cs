/*
 * Base class for the selection list view models. It provides setter helpers that store a value and
 * raise a change notification. Ordering uses a comparer that derived types supply.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.SelectionList;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCViewModelBase : SiCSelectionListItemModel, IComparable
    {

        /// <summary>
        /// Derived types must assign this before CompareTo is called;
        /// SiCRestorationDetailsViewModel does so in its constructor.
        /// </summary>
        protected SiCAlphanumComparatorFast _defaultComparer;

        /// <summary>
        /// When the value is the ignore marker, the setter is not called and no notification is
        /// raised, so the stored value stays as it was.
        /// </summary>
        protected void UpdateStringProperty(string propertyName, Action<string> propertySetter, string newValue)
        {
            if (!SiSStringTemplates.IsIgnore(newValue))
            {
                propertySetter(newValue);
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Stores and notifies every time, even when the value is unchanged.
        /// </summary>
        protected void UpdateIntProperty(string propertyName, Action<int> propertySetter, int newValue)
        {
            propertySetter(newValue);
            OnPropertyChanged(propertyName);
        }

        protected void UpdateBoolProperty(string propertyName, Action<bool> propertySetter, bool newValue)
        {
            propertySetter(newValue);
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Passes this object and the other one to the default comparer, so the order depends on
        /// which property the derived type configured.
        /// </summary>
        public int CompareTo(object obj)
        {
            return _defaultComparer.Compare(this, obj);
        }
    }
}
