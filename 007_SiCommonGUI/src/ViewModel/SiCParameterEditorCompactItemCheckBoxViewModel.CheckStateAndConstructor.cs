/*
 * Adapts the compact parameter editor item to a check box: a change of the checked property
 * triggers value-change handling, and a range value is read as a boolean.
 */
namespace SiCommonGUI.ViewModel
{
    using System;
    using System.Windows;
    using System.ComponentModel;

    using FenraNo.CustomControls;

    using VelleVan;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;

    public partial class SiCParameterEditorCompactItemCheckBoxViewModel : SiCParameterEditorCompactItemViewModel
    {

        /// <summary>
        /// Change callback for the checked property; a sender that is not this view model type is
        /// ignored.
        /// </summary>
        private static void IsCheckedPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            var paramEditorItem = sender as SiCParameterEditorCompactItemCheckBoxViewModel;

            if (paramEditorItem != null)
            {
                paramEditorItem.OnValueChanged();
            }
        }

        #region CONSTRUCTION AND INITIALIZATION


        public SiCParameterEditorCompactItemCheckBoxViewModel(SiSParameterValueCompactInfo originalValue) : base(originalValue)
        {

        }

        /// <summary>
        /// Any nonzero m_dValue counts as checked: 0.5 gives true and 0 gives false.
        /// </summary>
        private bool GetBoolFromRange(SiSRangeInfo rangeInfo)
        {
            return rangeInfo.m_dValue != 0;
        }

        #endregion CONSTRUCTION AND INITIALIZATION
    }
}
