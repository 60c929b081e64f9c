/*
 * Three service types run from 0 to 2; Undefined is 2, not the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEServiceType
    {
        EST_SwitchButton,
        Toggle,
        Undefined,
    }
}
