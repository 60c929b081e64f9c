/*
 * Declares the level-two administration commands as static fields, one per case action: create,
 * open, import and export. Each pairs a display text and a command name with SiCWFM2Administration
 * as owner type, two false flags, and a message built from the
 * EWorkflowMessageMapLevel2Administration member of the same name. Passing this class as T to
 * SiCWFMLevel ties its Get method to these commands.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2 {
    //Top-Left-Tabs of Start-Screen
    public class SiCWFM2Administration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowAdministrationLevel2, SiCWFM2Administration> {
        /// <summary>
        /// Static readonly fields are built once, when the type initialises, and can't be
        /// reassigned afterwards.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> CreateCase =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>(
                                   "Create Case",
                                    "CreateCase",
                                    typeof(SiCWFM2Administration),false,false,
                                    new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.CreateCase)
                                  );
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> OpenCase =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>(
                                    "Open Case",
                                    "OpenCase",
                                    typeof(SiCWFM2Administration),false,false,
                                    new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.OpenCase)
                                  );
        /// <summary>
        /// The display text has a space ("Import Case") but the command name does not; the enum
        /// member matches the field name.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> ImportCase =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>(
                                    "Import Case",
                                    "ImportCase",
                                    typeof(SiCWFM2Administration),false,false,
                                    new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.ImportCase)
                                  );
        /// <summary>
        /// Built the same way as ImportCase, with the ExportCase enum member.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> ExportCase =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>(
                                    "Export Case",
                                    "ExportCase",
                                    typeof(SiCWFM2Administration),false,false,
                                    new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.ExportCase)
                                  );
    }
}
