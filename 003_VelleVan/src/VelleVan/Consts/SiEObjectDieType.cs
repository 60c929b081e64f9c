using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Implicit values: SingleDie is 1, MultiDie is 2; Unknown stays 0 as the default.
    /// </summary>
    public enum SiEObjectDieType
    {
        /// <summary>
        /// Scan Info: Unknown
        /// </summary>
        eODT_Unknown = 0,

        /// <summary>
        /// Scan Info: Single Die
        /// </summary>
        eODT_SingleDie,

        /// <summary>
        /// Scan Info: Multi Die
        /// </summary>
        eODT_MultiDie,
        SiObjectDie_None = eODT_Unknown,
        none = eODT_Unknown
    }
}
