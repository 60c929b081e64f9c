/*
 * Four values, numbered 0 to 3. Magnifier is 0, so Undefined is 3 and is not the default.
 */
namespace VelleVan.Consts
{
    public enum EGUIElementType
    {
        Magnifier,
        SideMirrorMesial,
        SideMirrorDistal,
        Undefined
    }
}
