/*
 * Informational is 0, so its numbers are one below SiEFeatureHintInformationType's members.
 */
namespace VelleVan.Consts
{
    public enum SiEFeatureHintType
    {
        Informational,
        Warning,
        Error,
        Confirmation
    }
}
