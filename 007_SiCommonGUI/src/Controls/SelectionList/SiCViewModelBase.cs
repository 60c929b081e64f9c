/*
 * Serves as the base for the selection-list item view models. It provides setter helpers that
 * raise change notifications, and a CompareTo that delegates to a comparer subclasses must set.
 */
using System;
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCViewModelBase : SiCSelectionListItemModel, IComparable
    {
        #region Constructors

        public SiCViewModelBase()
        {
        }
		#endregion
		#region Members

		/// <summary>
		/// Subclasses assign this in their constructors; if it is null, CompareTo throws.
		/// </summary>
		protected SiCAlphanumComparatorFast _defaultComparer;

		#endregion

		#region Public Methods

        protected void UpdateStringProperty(string propertyName, Action<string> propertySetter, string newValue)
        {
            // A value that IsIgnore flags leaves the field unchanged and raises no notification.
            if (!SiSStringTemplates.IsIgnore(newValue))
            {
                propertySetter(newValue);
                OnPropertyChanged(propertyName);
            }
        }

        protected void UpdateIntProperty(string propertyName, Action<int> propertySetter, int newValue)
        {
            // Notifies even when the value is unchanged.
            propertySetter(newValue);
            OnPropertyChanged(propertyName);
        }

        protected void UpdateBoolProperty(string propertyName, Action<bool> propertySetter, bool newValue)
        {
            propertySetter(newValue);
            OnPropertyChanged(propertyName);
        }

        public int CompareTo(object obj)
        {
            // Passes this and obj to the comparer, which compares them by its PropertyName.
            return _defaultComparer.Compare(this, obj);
        }
        #endregion
    }
}
