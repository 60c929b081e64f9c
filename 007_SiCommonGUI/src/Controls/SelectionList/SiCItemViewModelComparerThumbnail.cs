/*
 * Matches a thumbnail view model to its data entry by GUID. Both as casts must succeed, and then
 * m_sGUID's own Equals against GUID decides. Because Equals is called on m_sGUID, it must not be
 * null.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerThumbnail : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCThumbnailInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCThumbnailInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSThumbnailInfo itemDataModel = y as VelleVan.Consts.SiSThumbnailInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_sGUID.Equals(itemViewModel.GUID));
        }
    }
}
