/*
 * Status-bar hint codes, numbered 0 to 19 in declaration order, with eMISH_Ignore as zero.
 */
namespace VelleVan.Consts
{
    public enum SiEMenuItemStatebarHint
    {
        /// <summary>
        /// Every later value is implicit, so inserting a member mid-list renumbers the rest;
        /// eMISH_ScanUpper, for example, is 16 only because of its position.
        /// </summary>
        eMISH_Ignore = 0,
        eMISH_ScanDiesSingle,
        eMISH_ScanDiesMulti,
        eMISH_ScanPrepJaw,
        eMISH_ScanJawArea,
        eMISH_ScanJawEditLine,
        eMISH_ScanJawFill,
        eMISH_ScanJawManual,
        eMISH_ScanJawAuto,
        eMISH_ScanBuccal,
        eMISH_ScanBuccalManual,
        eMISH_ScanGingiva,
        eMISH_ScanGingivaManual,
        eMISH_Scanbody,
        eMISH_ScanJawScanbody,
        eMISH_ScanLower,
        eMISH_ScanUpper,
        eMISH_ScanTrippleTrayTurn,
        eMISH_ScanBiteRim,
        eMISH_ScanBiteRimFill,
    }
}
