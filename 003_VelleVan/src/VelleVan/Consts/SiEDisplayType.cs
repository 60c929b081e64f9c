/*
 * Five types numbered 0 to 4; Stack is default, Second 2, First 3.
 */
namespace VelleVan.Consts
{
    public enum SiEDisplayType
    {
        Stack,
        eFULL_NAME,
        Second,
        First,
        All
    }
}
