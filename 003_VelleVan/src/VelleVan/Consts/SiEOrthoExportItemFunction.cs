/*
 * There are two functions: AddToCart is 0 and the default, and Export is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEOrthoExportItemFunction
    {
        AddToCart,
        Export
    }
}
