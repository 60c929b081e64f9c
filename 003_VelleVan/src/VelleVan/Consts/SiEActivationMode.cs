/*
 * Four modes numbered 0 to 3, and Activate is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEActivationMode
    {
        Activate,
        Preview,
        KeyDown,
        KeyUp
    }
}
