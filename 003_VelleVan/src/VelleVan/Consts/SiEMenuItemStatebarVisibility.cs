/*
 * Six values; Cockpit is default 0, Hidden 2, Visible 4, Collapsed 5.
 */
namespace VelleVan.Consts
{
    public enum SiEMenuItemStatebarVisibility
    {
        Cockpit,
        SimpleTV,
        Hidden,
        Undefined,
        Visible,
        Collapsed
    }
}
