/*
 * Static class with no members: it cannot be instantiated and offers nothing to call.
 */
namespace VelleVan.Diagnostics
{
    public static class SiCAssert
    {
    }
}
