using VelleVan.Consts;
using System;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// helper functions for Restoration Elements
    /// (e.g. Restaurierungsarten (RA/RE) where PK/primary keys (\UI\Consts\SiSProcessValuesCommon.cs) are defined)
    /// </summary>
    public static class SiCRestorationElementHelper
    {
        /// <summary>
        /// Empty ids are treated as the ignore marker; with an id and no bridge it is not a bridge
        /// element, with only a bridge id it is, and otherwise it is one when the two ids differ.
        /// </summary>
        public static bool IsBridgeElement(string restorationID, string bridgeID)
        {
            if (String.IsNullOrEmpty(restorationID))
                restorationID = SiSStringTemplates.GetIgnore();

            if (String.IsNullOrEmpty(bridgeID))
                bridgeID = SiSStringTemplates.GetIgnore();

            if (!SiSStringTemplates.IsIgnore(restorationID) && SiSStringTemplates.IsIgnore(bridgeID))
                return false;

            if (SiSStringTemplates.IsIgnore(restorationID) && !SiSStringTemplates.IsIgnore(bridgeID))
                return true;

            return !(restorationID.Equals(bridgeID));
        }

        /// <summary>
        /// Only an undefined or onlay type with tooth number -1 is a container.
        /// </summary>
        public static bool IsContainerElement(int toothNumber, EInterfaceRestorationType restorationType)
        {
            if ((restorationType == EInterfaceRestorationType.UNDEFINED) ||
                (restorationType == EInterfaceRestorationType.ONLAY))
            {
                if (toothNumber == -1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A separator element stands between groups of elements; its id is the group id separator.
        /// </summary>
        public static bool IsSeparatorElement(string restorationID)
        {
            return restorationID == SiSStringTemplates.GetGroupIdSeparator();
        }
    }
}
