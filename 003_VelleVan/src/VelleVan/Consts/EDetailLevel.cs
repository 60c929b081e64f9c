/*
 * Three levels, numbered 0 to 2: Normal 0, Fine 1 and ExtraFine 2.
 */
namespace VelleVan.Consts
{
    public enum EDetailLevel
    {
        Normal,
        Fine,
        ExtraFine
    }
}
