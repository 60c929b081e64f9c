/*
 * Its one member, EndOfEnum, is 0 and so the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMaterialClass
    {
        EndOfEnum
    }
}
