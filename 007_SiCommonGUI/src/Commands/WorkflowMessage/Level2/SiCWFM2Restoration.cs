/*
 * Level-two restoration commands that map CAD workflow actions (activate element, set camera,
 * zoom) onto the CAD level-two window message. Unlike the administration group, the enum used here
 * is EWorkflowMessageMapCAD, not a level-specific map.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2 {
    public class SiCWFM2Restoration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCADLevel2, SiCWFM2Restoration> {
        /// <summary>
        /// The owner type is SiCWFM2Restoration, which separates these commands from the
        /// level-three restoration group and its similar members.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>  ActivateElement =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>(
                                "Activate Element",
                                "ActivateElement",
                                typeof(SiCWFM2Restoration),false,false,
                                new SiCAPIMessageGUIEnableWindowCADLevel2(EWorkflowMessageMapCAD.ActivateElement)
                                );
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>  SetCamera       =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>(
                                "Set Camera",
                                "SetCamera",
                                typeof(SiCWFM2Restoration),false,false,
                                new SiCAPIMessageGUIEnableWindowCADLevel2(EWorkflowMessageMapCAD.SetCamera)
                                );
        /// <summary>
        /// Zoom uses the same string for text and name; each message wraps the enum member that has
        /// the field's name.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>  Zoom            =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>(
                                "Zoom",
                                "Zoom",
                                typeof(SiCWFM2Restoration),false,false,
                                new SiCAPIMessageGUIEnableWindowCADLevel2(EWorkflowMessageMapCAD.Zoom)
                                );
    }
}
