/*
 * EOE, the only member, is 0, the default value of any field.
 */
namespace VelleVan.Consts
{
    public enum SiEShadeGuide
    {
        EOE
    }
}
