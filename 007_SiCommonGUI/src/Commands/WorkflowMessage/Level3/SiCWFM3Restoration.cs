/*
 * Defines the level-three restoration step-menu commands: Back, Forward, ToolSelectionStart and
 * Undo. Each is a static command with SiCWFM3Restoration as owner type, two false flags, and a
 * SiCAPIMessageGUIEnableWindowRestorationLevel3 wrapping the EWorkflowMessageMapLevel3Restoration
 * member with the field's name. SiCWFM3 re-exposes the first three as RestorationBack,
 * RestorationForward and RestorationToolSelectionStart. Reading them there triggers this class's
 * static initialisation.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level3 {
    // Buttons in the stepmenu area at the top (left, right and tool selection)
    public class SiCWFM3Restoration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowRestorationLevel3, SiCWFM3Restoration> {
        /// <summary>
        /// Shares the text and name "Back" with SiCWFM3Margin.Back; the two commands differ only in
        /// owner type, message type and enum.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Back                     =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(
                                                                                                                           "Back", 
                                                                                                                           "Back",
                                                                                                                            typeof(SiCWFM3Restoration),false,false,
                                                                                                                            new SiCAPIMessageGUIEnableWindowRestorationLevel3(EWorkflowMessageMapLevel3Restoration.Back)
                                                                                                                           );
        /// <summary>
        /// Built the same way as Back. SiCWFM3.RestorationForward holds the value read from this
        /// field when SiCWFM3 initialises.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Forward                  =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(
                                                                                                                           "Forward",
                                                                                                                           "Forward",
                                                                                                                           typeof(SiCWFM3Restoration), false, false,
                                                                                                                           new SiCAPIMessageGUIEnableWindowRestorationLevel3(EWorkflowMessageMapLevel3Restoration.Forward)
                                                                                                                           );
        /// <summary>
        /// As in the margin group, text and name are both "ToolSelectionStart". Unlike margin, this
        /// group declares no individual tool commands, only this start of tool selection.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> ToolSelectionStart       =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(
                                                                                                                           "ToolSelectionStart",
                                                                                                                           "ToolSelectionStart",
                                                                                                                           typeof(SiCWFM3Restoration), false, false,
                                                                                                                           new SiCAPIMessageGUIEnableWindowRestorationLevel3(EWorkflowMessageMapLevel3Restoration.ToolSelectionStart)
                                                                                                                           );
        /// <summary>
        /// Undo is the one command of this group without an alias in SiCWFM3, so code using the
        /// facade must name SiCWFM3Restoration.Undo directly.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Undo                     =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(
                                                                                                                           "Undo",
                                                                                                                           "Undo",
                                                                                                                           typeof(SiCWFM3Restoration),false,false,
                                                                                                                           new SiCAPIMessageGUIEnableWindowRestorationLevel3(EWorkflowMessageMapLevel3Restoration.Undo)
                                                                                                                           );
    }
}
