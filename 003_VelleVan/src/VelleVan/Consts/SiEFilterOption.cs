/*
 * Five filters numbered 0 to 4, and eFO_ShowAll is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEFilterOption
    {
        eFO_ShowAll,
        eFO_ShowLast8Weeks,
        eFO_ShowLast2Weeks,
        eFO_ShowToday,
        eFO_ShowLast24h
    }
}
