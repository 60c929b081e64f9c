/*
 * Declares no member names; default 0 prints as the number.
 */
namespace VelleVan.Consts
{
    public enum SiEConfig
    {
    }
}
