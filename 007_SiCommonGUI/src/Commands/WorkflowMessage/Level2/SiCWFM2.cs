/*
 * Gathers level-2 workflow-message commands from separate administration, mill, restoration and
 * stack classes into one static class, so callers reach them through a single name. Each field's
 * type argument is the message type that the command's Action holds.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
    /// <summary>
    /// Each field takes the value its source member has when this class is first initialized, so a
    /// later reassignment of that source member does not reach these fields.
    /// </summary>
    public static class SiCWFM2
    {
        #region administration
        /// <summary>
        /// All four administration commands use the administration enable-window message type.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationCreateCase = SiCWFM2Administration.CreateCase;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationOpenCase = SiCWFM2Administration.OpenCase;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationImportCase = SiCWFM2Administration.ImportCase;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> AdministrationExportCase = SiCWFM2Administration.ExportCase;
        #endregion

        #region mill
        /// <summary>
        /// Milling uses the CAM message type, while the restoration commands below use the CAD one.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2> MillStartMilling = SiCWFM2Mill.StartMilling;
        #endregion

        #region restoration
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationActivateElement = SiCWFM2Restoration.ActivateElement;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationSetCamera = SiCWFM2Restoration.SetCamera;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> RestorationZoom = SiCWFM2Restoration.Zoom;
        #endregion

        #region stack
        /// <summary>
        /// The stack commands hold a stack-collect workflow action rather than an enable-window
        /// message.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementImport = SiCWFM2StackCollect.StackElementImport;
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementExport = SiCWFM2StackCollect.StackElementExport;
        #endregion
    }
}
