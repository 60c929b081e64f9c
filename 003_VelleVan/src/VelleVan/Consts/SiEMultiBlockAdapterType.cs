/*
 * Declares an enum with no named members, the type of SiSBlockHolderInfo.eBlockHolderType; such a
 * field defaults to 0.
 */
namespace VelleVan.Consts
{
    public enum SiEMultiBlockAdapterType
    {
    }
}
