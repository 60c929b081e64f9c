/*
 * Fifteen entries, numbered 0 to 14 in order. The eWFA_2_ADMINISTRATION_ names are separate
 * values, not aliases, so CreateCase is 0 while eWFA_2_ADMINISTRATION_CREATECASE is 12.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2Administration
    {
        CreateCase,
        OpenCase,
        ImportCase,
        ExportCase,
        ShowWindow,
        ENABLE_RESTORATION_MODE,
        SystemConfigurationLimitedLayerControl,
        EnableAdministrationToothSelectionOperatingField,
        EnableSoftkeyToothselector,
        EWMML2A_DataImport,
        EWMML2A_DataExport,
        ExportCaseDirect,
        eWFA_2_ADMINISTRATION_CREATECASE,
        eWFA_2_ADMINISTRATION_IMPORTCASE,
        eWFA_2_ADMINISTRATION_OPENCASE
    }
}
