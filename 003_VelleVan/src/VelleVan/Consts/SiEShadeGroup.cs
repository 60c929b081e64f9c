/*
 * The enum holds only EOE, which is 0 and thus the default.
 */
namespace VelleVan.Consts
{
    public enum SiEShadeGroup
    {
        EOE
    }
}
