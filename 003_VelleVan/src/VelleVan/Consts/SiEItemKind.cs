/*
 * Five kinds numbered 0 to 4, and eBlank is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEItemKind
    {
        eBlank,
        eCAM,
        ePrintingJobInfo,
        eDeviceType,
        eGUIMessage
    }
}
