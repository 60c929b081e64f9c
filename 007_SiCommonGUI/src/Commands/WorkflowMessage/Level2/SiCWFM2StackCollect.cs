/*
 * Level-two stack-collect commands for importing and exporting an element. Each wraps an
 * EWorkflowMessageMapLevel2StackCollect value in a workflow-action message rather than a
 * window-enable message.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2 {
    public class SiCWFM2StackCollect : SiCWFMLevel<SiCAPIMessageWorkflowActionStackCollectLevel2, SiCWFM2StackCollect> {
        /// <summary>
        /// The field name StackElementImport, the command name ElementImport and the enum member
        /// Import all differ, so code matching by command name sees "ElementImport", not the field
        /// name.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementImport =  new SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2>(
                                  "Import Element",
                                  "ElementImport",
                                  typeof(SiCWFM2StackCollect),false,false,
                                  new SiCAPIMessageWorkflowActionStackCollectLevel2(EWorkflowMessageMapLevel2StackCollect.Import)
                                 );
        /// <summary>
        /// Mirrors the import command, using the Export enum member.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementExport =  new SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2>(
                                  "Export Element",
                                  "ElementExport",
                                  typeof(SiCWFM2StackCollect),false,false,
                                  new SiCAPIMessageWorkflowActionStackCollectLevel2(EWorkflowMessageMapLevel2StackCollect.Export)
                                 );
    }
}
