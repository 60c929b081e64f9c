using System;
using System.Collections;
using VelleVan.Consts;

namespace VelleVan.Interface
{
    /**
     * <summary>
     * A selection list of the GUI that shows the items of the core's selection list messages.
     * </summary>
     */
    public interface SiISelectionList
    {
        SiCSelectionListKey GuiElementKey { get; set; }

        SiESelectionListType SelectionListType { get; set; }

        bool IsVisible { get; set; }

        Type ContainerType { get; }

        void AddRange(IList list);

        void AddItem(SiSListItemInfoBase info);

        bool UpdateItem(SiSListItemInfoBase info);

        bool RemoveItem(SiSListItemInfoBase info);

        void ClearItems();

        bool ShowOnCrystalLayer();

        object GetSelectedItem();
    }
}
