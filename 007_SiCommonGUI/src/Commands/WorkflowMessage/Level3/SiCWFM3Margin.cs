/*
 * Defines the level-three margin step-menu commands and a static SiCWFM3 facade that re-exposes
 * margin and restoration commands under prefixed names. SiCWFM3Margin holds ten static command
 * fields. Each is built from a display text, a command name, SiCWFM3Margin as owner type, two
 * false flags, and a SiCAPIMessageGUIEnableWindowMarginLevel3 wrapping the
 * EWorkflowMessageMapLevel3Margin member with the field's name. Passing SiCWFM3Margin as T to
 * SiCWFMLevel ties Get to this class. SiCWFM3 reads its values from SiCWFM3Margin and
 * SiCWFM3Restoration, so those classes' static fields are initialised before its own.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level3 {
    // Buttons in the stepmenu area at the top (left, right and tool selection)
    public class SiCWFM3Margin : SiCWFMLevel<SiCAPIMessageGUIEnableWindowMarginLevel3, SiCWFM3Margin>  {
        /// <summary>
        /// Back's text and name are both "Back". Its message is created once here, at type
        /// initialisation, from the enum member Back, as is done for every field below.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Back                =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Back", 
                                                                                                                                "Back", 
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.Back)
                                                                                                                                );
        /// <summary>
        /// Forward pairs with Back, differing only in its strings and in the enum member, Forward,
        /// passed to the margin message.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Forward             =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Forward",
                                                                                                                                "Forward",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.Forward)
                                                                                                                                );
        /// <summary>
        /// The text "ToolSelectionStart" is the bare identifier rather than a spaced label, and the
        /// same string is used as the name. The restoration group declares a command with the same
        /// strings.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolSelectionStart  =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "ToolSelectionStart",
                                                                                                                                "ToolSelectionStart",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolSelectionStart)
                                                                                                                                );
        /// <summary>
        /// The name "NoTool" differs from both the field name and the text "ToolNothing". Anything
        /// keyed by command name must use "NoTool", while the message still carries
        /// EWorkflowMessageMapLevel3Margin.ToolNothing.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolNothing         =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "ToolNothing",
                                                                                                                                "NoTool",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolNothing)
                                                                                                                                );
        /// <summary>
        /// From here on the text is a short label ("Cut") and the name adds the Tool prefix
        /// ("ToolCut"), matching the field and enum member.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolCut             =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Cut",
                                                                                                                                "ToolCut",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolCut)
                                                                                                                                );
        /// <summary>
        /// Follows the Cut pattern: text "Replace", with ToolReplace as name and enum member.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolReplace         =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Replace",
                                                                                                                                "ToolReplace",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolReplace)
                                                                                                                                );
        /// <summary>
        /// Same pattern: text "Smooth", with ToolSmooth as name and enum member.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolSmooth          =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Smooth",
                                                                                                                                "ToolSmooth",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolSmooth)
                                                                                                                                );
        /// <summary>
        /// The text uses a symbol, "Form +", while the name and enum member stay ToolFormAdd. Its
        /// counterpart ToolFormSubtract follows.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolFormAdd         =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Form +",
                                                                                                                                "ToolFormAdd",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolFormAdd)
                                                                                                                                );
        /// <summary>
        /// "Form -" is the display text; the name and enum member are ToolFormSubtract.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolFormSubtract    =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Form -",
                                                                                                                                "ToolFormSubtract",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.ToolFormSubtract)
                                                                                                                                );
        /// <summary>
        /// Undo closes the group, with text, name and enum member all "Undo". The restoration group
        /// has an Undo with the same text and name but a different owner type, message type and
        /// enum.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Undo                =  new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(
                                                                                                                                "Undo",
                                                                                                                                "Undo",
                                                                                                                                typeof(SiCWFM3Margin),false,false,
                                                                                                                                new SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin.Undo)
                                                                                                                                );
    }

    /// <summary>
    /// Static facade with no instances. Callers reach margin and restoration commands through one
    /// class, and the Margin and Restoration prefixes avoid the clash between the two groups' Back,
    /// Forward and ToolSelectionStart names.
    /// </summary>
    public static class SiCWFM3 {
        /// <summary>
        /// Each initializer reads the matching SiCWFM3Margin field, which forces SiCWFM3Margin's
        /// static fields to be initialised first, so the value read here is the constructed command
        /// and not a default. Being readonly, MarginBack can't be repointed once SiCWFM3 has
        /// initialised.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginBack                          =  SiCWFM3Margin.Back;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginForward                       =  SiCWFM3Margin.Forward;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolSelectionStart            =  SiCWFM3Margin.ToolSelectionStart;
        /// <summary>
        /// MarginToolNothing takes its value from the command named "NoTool", so the facade name,
        /// field name and command name are three different strings.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolNothing                   =  SiCWFM3Margin.ToolNothing;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolCut                       =  SiCWFM3Margin.ToolCut;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolReplace                   =  SiCWFM3Margin.ToolReplace;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolSmooth                    =  SiCWFM3Margin.ToolSmooth;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolFormAdd                   =  SiCWFM3Margin.ToolFormAdd;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginToolFormSubtract              =  SiCWFM3Margin.ToolFormSubtract;
        /// <summary>
        /// The margin block lists all ten SiCWFM3Margin commands in declaration order, from
        /// MarginBack to MarginUndo.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>            MarginUndo                          =  SiCWFM3Margin.Undo;
        
        /// <summary>
        /// Reading SiCWFM3Restoration.Back here likewise triggers SiCWFM3Restoration's static
        /// initialisation before this field is set.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>       RestorationBack                     =  SiCWFM3Restoration.Back;
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>       RestorationForward                  =  SiCWFM3Restoration.Forward;
        /// <summary>
        /// Only three restoration commands are re-exposed here. SiCWFM3Restoration.Undo has no
        /// alias and is reached through its own class.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>       RestorationToolSelectionStart       =  SiCWFM3Restoration.ToolSelectionStart;
    }
}
