/*
 * Unknown is 0, so Informational is 1 here but 0 in SiEFeatureHintType.
 */
namespace VelleVan.Consts
{
    public enum SiEFeatureHintInformationType
    {
        Unknown,
        Informational,
        Warning,
        Error,
        Confirmation
    }
}
