/*
 * Internal interface that receives a whole list of SiSDockItemStateInfo in one call.
 */
namespace SiCommonGUI.Controls.SelectionList;

using System.Collections.Generic;

using VelleVan.Consts;
internal interface SiIDockItemStateInfoReceiver
{
    void UpdateDockItemList(List<SiSDockItemStateInfo> infoList);
}
