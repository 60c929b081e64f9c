/*
 * Three options numbered 0 to 2, so CustomText is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEAcqLiveViewOption
    {
        CustomText,
        CustomButton1,
        CustomButton2,
    }
}
