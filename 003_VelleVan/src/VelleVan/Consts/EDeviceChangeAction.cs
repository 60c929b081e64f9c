/*
 * REGISTER is 0, which is the default value, and UNREGISTER is 1.
 */
namespace VelleVan.Consts
{
    public enum EDeviceChangeAction
    {
        REGISTER,
        UNREGISTER,
    }
}
