/*
 * Twenty statuses with the values 0 to 19 in declaration order; Busy, not any of the None-like
 * members, is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDeviceStatus
    {
        Busy,
        /// <summary>
        /// Unknown is 1 and UNKNOWN 7, and None, NONE and Notset are 14, 5 and 16.
        /// </summary>
        Unknown,
        Working,
        IdsNone,
        updateCalFiles,
        NONE,
        Invalid,
        UNKNOWN,
        NoFaults,
        MCLOperationError,
        Equal,
        OFFLINE,
        SHOW_NOTHING,
        _undefined,
        None,
        Ignore,
        Notset,
        JustPluggedIn,
        VALUE_NOT_AVAIL,
        eOK
    }
}
