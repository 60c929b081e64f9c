/*
 * Server status values run from 0 to 8, with Working as the default and UsbStick as 8.
 */
namespace VelleVan.Consts
{
    public enum SiEServerStatusType
    {
        Working,
        Required,
        Recommended,
        Impossible,
        Scheduled,
        Finished,
        Canceled,
        Checking,
        UsbStick
    }
}
