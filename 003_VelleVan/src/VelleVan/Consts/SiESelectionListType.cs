/*
 * Selection list types run from 0 to 12. RestorationElementSelector is the default 0, and Single
 * (3) and eSingleSelection (6) are distinct values.
 */
namespace VelleVan.Consts
{
    public enum SiESelectionListType
    {
        RestorationElementSelector,
        SELECTION_LIST_STACK,
        Multi,
        Single,
        Volume,
        UNKOWN,
        eSingleSelection,
        eNone,
        Fix,
        SideArea,
        List,
        SELL_RADIO_BUTTON_OPEN,
        MultiSelection
    }
}
