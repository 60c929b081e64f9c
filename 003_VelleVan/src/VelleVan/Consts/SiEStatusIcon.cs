/*
 * Status icons run from 0 to 3, with None as the default 0 and Information as 3.
 */
namespace VelleVan.Consts
{
    public enum SiEStatusIcon
    {
        None,
        Error,
        Warning,
        Information,
    }
}
