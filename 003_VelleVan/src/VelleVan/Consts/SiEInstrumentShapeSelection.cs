/*
 * Three selections numbered 0 to 2, and NONE is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEInstrumentShapeSelection
    {
        SiEInstrumentShapeSelection_NONE,
        SiEInstrumentShapeSelection_Cylinder,
        SiEInstrumentShapeSelection_Sphere
    }
}
