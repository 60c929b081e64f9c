/*
 * Maps a restoration type and a tooth type to an icon resource name through a static table of
 * per-restoration lists, each ordered incisor, canine, premolar, molar. The tooth type picks the
 * list index from 0 to 3, and tooth types without a case yield null.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using System.Collections.Generic;

namespace SiCommonGUI.Helpers
{
    public static class SiCToothTypeIconHelper
    {
        // Erweitern Dictionary danach ist diese Liste zu ergänzen
        private static Dictionary<EInterfaceRestorationType, List<string>> dictRestorationTypeToIconName = new Dictionary<EInterfaceRestorationType, List<string>>()
        {
            { EInterfaceRestorationType.CROWN, 
                new List<string>()
                {
                    "eIRT_CrownIncisor",
                    "eIRT_CrownCanine",
                    "eIRT_CrownPremolar",
                    "eIRT_CrownMolar",
                }
            },
            { EInterfaceRestorationType.INLAY,
                new List<string>()
                {
                    "eIRT_InlayIncisor",
                    "eIRT_InlayCanine",
                    "eIRT_InlayPremolar",
                    "eIRT_InlayMolar",
                }
            },
            { EInterfaceRestorationType.ABUTMENT,
                new List<string>()
                {
                    "eIRT_AbutmentIncisor",
                    "eIRT_AbutmentCanine",
                    "eIRT_AbutmentPremolar",
                    "eIRT_AbutmentMolar",
                }
            },
            { EInterfaceRestorationType.ANYPONTIC,
                new List<string>()
                {
                    "eIRT_PonticIncisor",
                    "eIRT_PonticCanine",
                    "eIRT_PonticPremolar",
                    "eIRT_PonticMolar",
                }
            },
            { EInterfaceRestorationType.VENEER,
                new List<string>()
                {
                    "eIRT_VeneerIncisor",
                    "eIRT_VeneerCanine",
                    "eIRT_VeneerPremolar",
                    "eIRT_VeneerMolar",
                }
            },
            { EInterfaceRestorationType.MISSING,
                new List<string>()
                {
                    "eIRT_MissingIncisor",
                    "eIRT_MissingCanine",
                    "eIRT_MissingPremolar",
                    "eIRT_MissingMolar",
                }
            },
        };

        /// <summary>
        /// itemType must be one of the six table keys (CROWN, INLAY, ABUTMENT, ANYPONTIC, VENEER,
        /// MISSING); any other value throws KeyNotFoundException once a tooth type case is reached.
        /// </summary>
        public static string TranslateAreaRestorationTypeToIconName(EInterfaceRestorationType itemType, SiCOdontogramManager.SiEToothType toothType)
        {
            switch (toothType)
            {
                case SiCOdontogramManager.SiEToothType.Incisor:
                    // Index 0 is the incisor entry, e.g. CROWN with Incisor gives
                    // "eIRT_CrownIncisor".
                    return dictRestorationTypeToIconName[itemType][0];
                case SiCOdontogramManager.SiEToothType.Canine:
                    return dictRestorationTypeToIconName[itemType][1];
                case SiCOdontogramManager.SiEToothType.Premolar:
                    return dictRestorationTypeToIconName[itemType][2];
                case SiCOdontogramManager.SiEToothType.Molar:
                    // Index 3 is the last of the four entries each list holds; a new tooth type
                    // needs an entry in every list and a case here.
                    return dictRestorationTypeToIconName[itemType][3];
                // Tooth types without a case return null without consulting the table.
                default:
                    return null;
            }
        }

    }
}
