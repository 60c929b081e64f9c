/*
 * No named members exist; the default 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiEElementMilledState
    {
    }
}
