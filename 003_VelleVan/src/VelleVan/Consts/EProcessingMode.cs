/*
 * Declares no members, so the default value 0 has no name.
 */
namespace VelleVan.Consts
{
    public enum EProcessingMode
    {
    }
}
