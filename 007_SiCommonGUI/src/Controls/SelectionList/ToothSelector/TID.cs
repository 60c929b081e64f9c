/*
 * Holds the tool tip text IDs as constants, so a call site names a key at compile time and a
 * mistyped name fails to build instead of finding no text.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    /// <summary>
    /// Text IDs of the tool tips, the keys the language manager translates.
    /// </summary>
    public static class TID
    {
        /// <summary>
        /// Each value equals its own field name. A renamed field must keep its string unchanged,
        /// since the language manager looks the text up by the string.
        /// </summary>
        public const string IDS_CD_Anatomic = "IDS_CD_Anatomic";
        public const string IDS_CD_Copy = "IDS_CD_Copy";
        public const string IDS_CD_Copy_and_Mirror = "IDS_CD_Copy_and_Mirror";
        public const string IDS_CD_OneToOneCopy = "IDS_CD_OneToOneCopy";
        public const string IDS_DesignMode = "IDS_DesignMode";
        public const string IDS_RestorationType = "IDS_RestorationType";
        public const string IDS_TooltipManufacturer = "IDS_TooltipManufacturer";
        public const string IDS_TooltipMaterialName = "IDS_TooltipMaterialName";
        public const string IDS_TooltipMaterialType = "IDS_TooltipMaterialType";
        public const string IDS_TooltipRestorationElement = "IDS_TooltipRestorationElement";
        public const string IDS_TooltipVirtualSeatingCurrentLayerHeader = "IDS_TooltipVirtualSeatingCurrentLayerHeader";
        public const string IDS_TooltipVirtualSeatingHeader = "IDS_TooltipVirtualSeatingHeader";
        public const string IDS_ToothNumber = "IDS_ToothNumber";
    }
}
