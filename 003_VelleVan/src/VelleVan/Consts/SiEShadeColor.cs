/*
 * The single member EOE is 0, so it is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEShadeColor
    {
        EOE
    }
}
