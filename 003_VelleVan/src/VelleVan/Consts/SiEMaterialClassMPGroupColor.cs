namespace VelleVan.Consts
{
    public enum SiEMaterialClassMPGroupColor
    {
        None,
        Required_03,
        Available_01,
        Preferred_02,
        Required_01,
        Required_02,
        Required_04,
        Wait,
        BASIC,
        SI_MATCLASS_MPG_COLOR_UNDEF,
        EMC_WHITE,
        eMC_Black,
        eMC_Gray,
        eMC_GrayBlue,
        eMC_GreyishBlue,
        eMC_RedOrange,
        eMC_Yellow,
        eMC_Violett,
        Undefined,
        Machinables,
        Foams,
        Polymers,
        Metals,
        Casting,
        Wax,
        Printing,
        eMC_White = EMC_WHITE
    }
}
