/*
 * Its one member, E_DESIGN_MODE_UNDEFINED, is 0 and so is also the default.
 */
namespace VelleVan.Consts
{
    public enum EDesignMode
    {
        E_DESIGN_MODE_UNDEFINED,
    }
}
