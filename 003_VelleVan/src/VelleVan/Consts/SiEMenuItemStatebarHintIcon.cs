/*
 * Status-bar hint icon codes, numbered implicitly in declaration order from eMISHI_Ignore at 0 to
 * PressureInfoIconWithCancelHint at 24.
 */
namespace VelleVan.Consts
{
    public enum SiEMenuItemStatebarHintIcon
    {
        eMISHI_Ignore = 0,
        eMISHI_ScanUpperJaw,
        eMISHI_ScanCopyUpper,
        eMISHI_ScanMiscUpper,
        eMISHI_ScanLowerJaw,
        eMISHI_ScanCopyLower,
        eMISHI_ScanMiscLower,
        eMISHI_ScanDieSingleUpper,
        eMISHI_ScanDieSingleLower,
        eMISHI_ScanDieMultiUpper,
        eMISHI_ScanDieMultiLower,
        eMISHI_ScanGingivaUpper,
        eMISHI_ScanGingivaLower,
        eMISHI_ScanBiteRegistrationUpper,
        eMISHI_ScanBiteRegistrationLower,
        eMISHI_ScanbodyUpper,
        eMISHI_ScanbodyLower,
        eMISHI_ScanTripleTraySide1,
        eMISHI_ScanTripleTraySide2,
        eMISHI_ScanTripleTrayTurn,
        eMISHI_ScanBuccal,
        eMISHI_ScanBiteRim,
        eMISHI_ScanJawFill,
        /// <summary>
        /// These two lack the eMISHI_ prefix but continue the same count at 23 and 24, so any
        /// reordering above them shifts their values.
        /// </summary>
        PressureInfoIcon,
        PressureInfoIconWithCancelHint
    }
}
