/*
 * SiESelectionMessageInitialize, its only member, is 0 and hence the default value.
 */
namespace VelleVan.Consts
{
    public enum ERestorationElementSelectionMessageType
    {
        SiESelectionMessageInitialize
    }
}
