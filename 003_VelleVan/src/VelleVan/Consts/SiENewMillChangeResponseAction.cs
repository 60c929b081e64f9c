/*
 * There are two response actions: value changed is 0, and clicked button is 1.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillChangeResponseAction
    {
        SI_E_MILLCHANGERESPONSEACTION_VALUECHANGED,
        SI_E_MILLCHANGERESPONSEACTION_CLICKEDBUTTON
    }
}
