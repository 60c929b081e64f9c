/*
 * Its one member, Ignore, is 0 and so also the default.
 */
namespace VelleVan.Consts
{
    public enum SiEColorDeviation
    {
        Ignore
    }
}
