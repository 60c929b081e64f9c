/*
 * Declares no names; the default 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiEDisabledConfigText
    {
    }
}
