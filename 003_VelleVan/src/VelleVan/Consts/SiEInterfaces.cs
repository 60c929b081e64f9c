/*
 * Three interfaces; SI_INTERFACE_NETWORK is default 0, SI_INTERFACE_UNKNOWN 2.
 */
namespace VelleVan.Consts
{
    public enum SiEInterfaces
    {
        SI_INTERFACE_NETWORK,
        SI_INTERFACE_SERIAL,
        SI_INTERFACE_UNKNOWN,
    }
}
