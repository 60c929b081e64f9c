/*
 * Its single member, DisplayConfig, is 0 and so is also the default.
 */
namespace VelleVan.Consts
{
    public enum EInterfaceValueDataObject
    {
        DisplayConfig
    }
}
