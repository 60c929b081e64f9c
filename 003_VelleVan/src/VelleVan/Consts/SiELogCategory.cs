/*
 * One member, Application, which is 0 and the default.
 */
namespace VelleVan.Consts
{
    public enum SiELogCategory
    {
        Application
    }
}
