/*
 * Lists flat icon identifiers, numbered from 0 in declaration order.
 */
using System.Windows;


namespace SiCommonGUI.Resources
{
    public enum SiEFlatIcons
    {
        // Icon resource ENUMs must have the following range: [FLAT_Attention, FLAT_Default] (inclusive)
        FLAT_Attention,
        FLAT_Unlock,
        FLAT_Lock,
        FLAT_AddNewItem,
        FLAT_DeleteItem,
        FLAT_EditItem,
        FLAT_CopyItem,
        /// <summary>
        /// FLAT_Default is 7, so the stated range covers values 0 to 7; inserting a member before
        /// it moves that upper bound.
        /// </summary>
        FLAT_Default,
        FLAT_Confirm,
        FLAT_Cancel,
        FLAT_Close,
        FLAT_Clear,
        FLAT_Unknown,
        FLAT_Export,
        FLAT_Open,
        FLAT_PlayVideo,
        FLAT_Photo,
        FLAT_Video,
        FLAT_Tooth,
        FLAT_Archive,
        FLAT_Restore
    }
}
