/*
 * Declares an enum with no named members; any field of it starts at 0.
 */
namespace VelleVan.Consts
{
    public enum SiERotate90DegreeInfo
    {
    }
}
