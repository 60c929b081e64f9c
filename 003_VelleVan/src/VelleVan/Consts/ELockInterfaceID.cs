/*
 * Its single member, Connect, is 0 and therefore also the default.
 */
namespace VelleVan.Consts
{
    public enum ELockInterfaceID
    {
        Connect
    }
}
