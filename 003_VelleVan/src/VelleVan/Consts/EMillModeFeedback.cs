/*
 * UNDEFINED, Notset and None are three distinct values: 0, 1 and 2.
 */
namespace VelleVan.Consts
{
    public enum EMillModeFeedback
    {
        UNDEFINED,
        Notset,
        None
    }
}
