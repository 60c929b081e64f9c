/*
 * Button types for mill selection lists are numbered 0 to 21 in order. Look-alike members such as
 * SI_NEWMILL_SELECTIONLIST_BTN_TYPE_OK (0), NML_Button_OK (2), OK (7) and MLSBT_OK (20) each hold
 * their own number, so they never compare equal.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillSelectionListButtonType
    {
        SI_NEWMILL_SELECTIONLIST_BTN_TYPE_OK,
        SI_NEWMILL_SELECTIONLIST_BTN_TYPE_CANCEL,
        NML_Button_OK,
        NML_Button_Cancel,
        /// <summary>
        /// This NONE member is 4, not 0; a field left at its default holds
        /// SI_NEWMILL_SELECTIONLIST_BTN_TYPE_OK.
        /// </summary>
        MILL_SELECTION_LIST_BUTTON_TYPE_NONE,
        ABORT,
        CANCEL,
        OK,
        CONTINUE,
        IGNORE,
        NO,
        YES,
        RETRY,
        START,
        STOP,
        BACK,
        OPENCHUCK,
        CLOSECONFIGURATION,
        INVALID,
        SI_E_SELECTIONLISTBUTTONTYPE_UNDEFINED,
        MLSBT_OK,
        MLSBT_CANCEL
    }
}
