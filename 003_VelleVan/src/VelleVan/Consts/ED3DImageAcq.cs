/*
 * eD3DIA_Undefined is 0, which is the default value, and eD3DIA_Main is 1.
 */
namespace VelleVan.Consts
{
    public enum ED3DImageAcq
    {
        eD3DIA_Undefined,
        eD3DIA_Main
    }
}
