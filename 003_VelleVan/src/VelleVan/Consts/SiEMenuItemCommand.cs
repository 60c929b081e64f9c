/*
 * Twenty-one commands with the values 0 to 20 in declaration order, so DoAction is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMenuItemCommand
    {
        DoAction,
        CURRENT,
        ConfirmOk,
        ConfirmCancel,
        /// <summary>
        /// OkClicked 4, Ok 8 and OK 20 are distinct, as are Selected 7 and
        /// eMenuItemCommand_Selected 16.
        /// </summary>
        OkClicked,
        CancelClicked,
        Undefined,
        Selected,
        Ok,
        Cancel,
        None,
        SIC_MENU_SENDSTRINGVALUE,
        DEFAULT,
        SET_VALUE,
        SIC_MENU_RESET,
        LEAVE_FURTHER_MAIN_MENU,
        eMenuItemCommand_Selected,
        IsConfirmedOK,
        IsConfirmedCancel,
        Click,
        OK
    }
}
