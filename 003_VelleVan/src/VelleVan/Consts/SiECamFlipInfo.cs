/*
 * No named members, so the default is 0 and prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiECamFlipInfo
    {
    }
}
