/*
 * Copies a selected pick point's ID, position and text attributes into a new pick-point section of
 * a selection-list response, and returns whether the item was a pick point.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCPickPointInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;
            var pickpoint = item as ViewModel.Data.SiCPickPointInfoViewModel;
            if (pickpoint != null)
            {
                // Because the section is created first, every field not written below keeps the
                // value a new SiSPickPointInfo starts with.
                response.m_PickPointInfo = new SiSPickPointInfo();
                response.m_PickPointInfo.m_uiID = pickpoint.ID;
                response.m_PickPointInfo.m_dPositionX = pickpoint.PositionX;
                response.m_PickPointInfo.m_dPositionY = pickpoint.PositionY;
                // Each string is copied only when it is non-null, so a null manufacturer, label or
                // color leaves the new section's initial value in place. For example, a point with
                // only a tooth color gets just that one string written.
                if (pickpoint.Manufacturer != null)
                {
                    response.m_PickPointInfo.m_sManufacturer = pickpoint.Manufacturer;
                }
                if (pickpoint.RestorationLabel != null)
                {
                    response.m_PickPointInfo.m_sRestorationLabel = pickpoint.RestorationLabel;
                }
                if (pickpoint.RestorationColor != null)
                {
                    response.m_PickPointInfo.m_sRestorationColor = pickpoint.RestorationColor;
                }
                if (pickpoint.ToothColor != null)
                {
                    response.m_PickPointInfo.m_sToothColor = pickpoint.ToothColor;
                }
                return true;
            }
            return false;
        }
    }

    #endregion
}
