/*
 * Nine kinds numbered 0 to 8; e_Custom, Custom and eSiCCustom are three separate values.
 */
namespace VelleVan.Consts
{
    public enum SiEButtonType
    {
        e_Undefined,
        e_Custom,
        NEXT,
        PREVIOUS,
        START_OR_CEREC_TANGO,
        SI_BUTTON_TEXTINPUT,
        Save,
        Custom,
        eSiCCustom
    }
}
