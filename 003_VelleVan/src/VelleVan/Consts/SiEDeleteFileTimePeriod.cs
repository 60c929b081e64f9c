/*
 * No members are declared; default 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiEDeleteFileTimePeriod
    {
    }
}
