/*
 * Four members run from 0 to 3; VIRTUAL_TOOTH_OK is the default, and Upper is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEVirtualToothNo
    {
        VIRTUAL_TOOTH_OK,
        VIRTUAL_TOOTH_UK,
        Upper,
        Lower,
    }
}
