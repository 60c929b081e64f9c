/*
 * No members are named; the default value 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiECerecGuideType
    {
    }
}
