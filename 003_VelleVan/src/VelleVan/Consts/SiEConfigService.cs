/*
 * One member, Undefined, which is 0 and so the default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigService
    {
        Undefined
    }
}
