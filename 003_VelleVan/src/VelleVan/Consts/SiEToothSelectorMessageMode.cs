/*
 * Message modes run from 0 to 2, with calculateRestorationType as the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEToothSelectorMessageMode
    {
        calculateRestorationType,
        even_message,
        even_drall_message,
    }
}
