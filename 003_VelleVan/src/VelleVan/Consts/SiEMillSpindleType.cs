/*
 * Declares no members, so default 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiEMillSpindleType
    {
    }
}
