/*
 * Matches a guide-type view model to a list item info when both casts succeed and
 * m_eCerecGuideType equals CerecGuideType under ==.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerCerecGuideType : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            // If either argument is null or of another type, the cast leaves null here, and the &&
            // chain returns false before any member is read.
            SiCCerecGuideTypeInfoViewModel viewModelElement = x as SiCCerecGuideTypeInfoViewModel;
            SiSCerecGuideTypeInfo item = y as SiSCerecGuideTypeInfo;

            return (viewModelElement != null && item != null && item.m_eCerecGuideType == viewModelElement.CerecGuideType);
        }

        #endregion
    }
}
