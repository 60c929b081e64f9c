/*
 * Gathers the level-2 workflow commands from the per-area classes into one static class, so
 * callers can reach the Administration, Mill, Restoration and stack commands under one name with
 * an area prefix. Each field reads the matching static field of its area class. That read makes
 * the runtime run the area class's static initialization first, so the value taken is the one the
 * area's initializer produced. Each field keeps the message type of its area.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
  public static class SiCWFM2
  {
    // Administration Command //
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationCreateCase = SiCWFM2Administration.CreateCase;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationOpenCase = SiCWFM2Administration.OpenCase;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationImportCase = SiCWFM2Administration.ImportCase;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationExportCase = SiCWFM2Administration.ExportCase;

    // Mill Command //

    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2> MillStartMilling = SiCWFM2Mill.StartMilling;

    // Restoration Command //
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationActivateElement = SiCWFM2Restoration.ActivateElement;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationSetCamera = SiCWFM2Restoration.SetCamera;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationZoom = SiCWFM2Restoration.Zoom;

    // Stack Collection Command //
    public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementImport = SiCWFM2StackCollect.StackElementImport;
    public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementExport = SiCWFM2StackCollect.StackElementExport;


  }
}
