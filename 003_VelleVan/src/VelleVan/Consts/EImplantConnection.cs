/*
 * Declares no members, so a default value of 0 carries no name.
 */
namespace VelleVan.Consts
{
    public enum EImplantConnection
    {
    }
}
