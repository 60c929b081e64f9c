/*
 * SUCCESS is 0, so a default-initialised result reads as SUCCESS; FAILURE is 1.
 */
namespace VelleVan.Consts
{
    public enum ESyncResult
    {
        SUCCESS,
        FAILURE
    }
}
