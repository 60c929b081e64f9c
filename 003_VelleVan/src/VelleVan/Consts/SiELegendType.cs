namespace VelleVan.Consts
{
    public enum SiELegendType
    {
        Arch_Mark2,
        Selected,
        InLab,
        CB_Blue,
        ETI_MillMarginIcon,
        ETI_RestaurationIcon,
        ETI_Disclosure,
        ETI_Header,
        ETI_Description,
        ELEGEND_IMAGE,
        ELEGEND_PARAMETER_EDITOR,
        ELEGEND_HEADER,
        eTextColor,
        eImage,
        eImageAndText,
        eSeparator,
        eText,
        eTextAndValue,
        eToggleButtonAndText,
        eCheckBoxAndText,
        eColorBar,
        eShadeAnalysisFlag,
        eToggleHeader,
        E_LEGEND_TYPE_3D_CONTACT_HEADER_ANALYZE_FLO,
        E_LEGEND_TYPE_3D_3P_CONTACT_HEADER,
        E_LEGEND_TYPE_3D_COLOR,
        E_LEGEND_TYPE_3D_SEPERATION,
        eHeader = ETI_Header
    }
}
