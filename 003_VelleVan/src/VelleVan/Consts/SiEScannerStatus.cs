/*
 * Scanner status codes 0 to 6 in declaration order; MeasurementStopped is 6, and Unknown aliases
 * eSS_Unknown as zero.
 */
namespace VelleVan.Consts
{
    /// <summary>
    /// possible scanner status information
    /// </summary>
    public enum SiEScannerStatus
    {
        eSS_Unknown = 0,
        eSS_ScannerOn,
        eSS_ScannerOff,
        eSS_ScannerWarning,
        eSS_ScannerError,
        eSS_ScannerClicked,
        MeasurementStopped,
        Unknown = eSS_Unknown
    }
}
