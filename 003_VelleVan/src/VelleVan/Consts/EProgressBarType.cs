/*
 * Unknown is 0, so it is the default; VtkWaiting is 1.
 */
namespace VelleVan.Consts
{
    public enum EProgressBarType
    {
        Unknown,
        VtkWaiting
    }
}
