/*
 * Enumerates 21 flat icon names, implicitly numbered from FLAT_Attention at 0 to FLAT_Restore at
 * 20; FLAT_Default is 7, not 0.
 */
namespace SiCommonGUI.Resources {
    public enum SiEFlatIcons { FLAT_Attention, FLAT_Unlock, FLAT_Lock, FLAT_AddNewItem, FLAT_DeleteItem, FLAT_EditItem, FLAT_CopyItem, FLAT_Default,
    FLAT_Confirm, FLAT_Cancel, FLAT_Close, FLAT_Clear, FLAT_Unknown, FLAT_Export, FLAT_Open, FLAT_PlayVideo, FLAT_Photo, FLAT_Video, FLAT_Tooth, FLAT_Archive, FLAT_Restore, }
}
