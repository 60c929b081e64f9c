/*
 * System menu commands are numbered 0 to 15 in order, from CloseCase (0, the default) to SendToLab
 * (15). Save (2), SaveAs (3) and SaveActiveCase (4) are distinct.
 */
namespace VelleVan.Consts
{
    public enum SiESystemMenuWorkflowMessageCommand
    {
        CloseCase,
        CloseJob,
        Save,
        SaveAs,
        SaveActiveCase,
        AddRestoration,
        ImportCase,
        ImportStack,
        ExportCase,
        ExportStack,
        PluginManager,
        LicenseManager,
        Help,
        ToggleFullscreenMode,
        CloseApplication,
        SendToLab,
    }
}
