/*
 * Enum with a single member, so its only value is ColorBlindMode, which is zero.
 */
namespace VelleVan.Consts
{
    public enum eUIValue
    {
        ColorBlindMode
    }
}
