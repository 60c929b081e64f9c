/*
 * The single member, SiETOOTHBURSTATUSNONE, is 0 and the default.
 */
namespace VelleVan.Consts
{
    public enum SiEToothBurStatus
    {
        SiETOOTHBURSTATUSNONE,
    }
}
