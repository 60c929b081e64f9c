/*
 * Defines a fixed set of static workflow commands, one per selection-list item type, and keeps
 * their display text in step with the UI language. Each field is built once, when the type is
 * first initialised, from a label looked up by item type and a level-two selection-list message
 * that wraps an item info of that same type. The static constructor then attaches a handler to the
 * language manager's CultureChanged event, and that handler reassigns DisplayText on the commands
 * it lists. The command objects are never replaced, so references taken earlier see the new label.
 */
using VelleVan;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
    /// <summary>
    /// Because the attribute is given only a message, other code that references this class gets a
    /// compiler warning rather than an error. The fields and the culture handler behave the same at
    /// runtime either way.
    /// </summary>
    [System.Obsolete("Wird jetzt über andere Commands gelöst. RoutedCommands machen für diese Aufgabe keinen Sinn.")]
    public class SiCWFM2Common : SiCWFMLevel<SiCAPIMessageWFASelectionListLevel2, SiCWFM2Common>
    {
        #region RoutedCommands
        // Create the Tool Commands


        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolForm =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Form),
                "ToolForm", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Form)));

        /// <summary>
        /// Every command here is built from the same six arguments, traced for FormAdd: the label
        /// looked up for SiEBagelItemType.FormAdd, the name string "ToolFormAdd", the owner type
        /// SiCWFM2Common, two false flags, and a SiCAPIMessageWFASelectionListLevel2 holding a new
        /// SiSBagelItemInfo for FormAdd. The item type has to be the same in the first and last
        /// argument, or the label shown would not match the item the message carries.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolFormAdd =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.FormAdd),
                "ToolFormAdd", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.FormAdd)));

        /// <summary>
        /// Form, FormAdd and FormSubtract are three separate commands, and each builds its own
        /// message and item info, so no two commands share a payload object.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolFormSubtract =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.FormSubtract), "ToolFormSubtract", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.FormSubtract)));

        /// <summary>
        /// The label is fetched once, in the culture active when the type initialiser runs. Later
        /// language switches reach it only through the reassignment in
        /// SiCLanguageManager_CultureChanged.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolSmooth =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Smooth),
                "ToolSmooth", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Smooth)));

        /// <summary>
        /// This and the next three commands differ only in item type and name string, each name
        /// being the field name as written. ConnectorScale is declared much further down, so
        /// declaration order does not keep the connector commands together.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolConnectorLines =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ConnectorLines), "ToolConnectorLines", typeof(SiCWFM2Common),
                false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ConnectorLines)));

        /// <summary>
        /// Uses SiEBagelItemType.ConnectorEditLine in both the label lookup and the payload, which
        /// keeps the displayed text tied to the item actually carried.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolConnectorEditLine =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ConnectorEditLine), "ToolConnectorEditLine",
                typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ConnectorEditLine)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolConnectorDragLine =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ConnectorDragLine), "ToolConnectorDragLine", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ConnectorDragLine)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolConnectorPosition =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ConnectorPosition), "ToolConnectorPosition",
                typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ConnectorPosition)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolEditLines;

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolContour =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Contour),
                "ToolContour", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Contour)));

        /// <summary>
        /// This and the next two commands use item types EditPonticBase, PonticBaseEditLine and
        /// PonticBaseDragLine. Their name strings follow the field names exactly.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolEditPonticBase =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.EditPonticBase), "ToolEditPonticBase", typeof(SiCWFM2Common), false,
                false, new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.EditPonticBase)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolPonticBaseEditLine =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.PonticBaseEditLine), "ToolPonticBaseEditLine", typeof(SiCWFM2Common),
                false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.PonticBaseEditLine)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolPonticBaseDragLine =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.PonticBaseDragLine), "ToolPonticBaseDragLine", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.PonticBaseDragLine)));

        /// <summary>
        /// Undo is built like every editing tool: its payload is the same level-two message type,
        /// carrying SiEBagelItemType.Undo, and not a separate kind of object.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolUndo =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Undo),
                "ToolUndo", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Undo)));

        /// <summary>
        /// This and the next four commands each carry their own cut item type (Cut, CutOffBorder,
        /// CutOutside, CutInside, CutLaterally). They are five independent instances, not one
        /// command with a parameter.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolCut =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Cut), "ToolCut",
                typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Cut)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolCutOffBorder =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.CutOffBorder),
                "ToolCutOffBorder", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.CutOffBorder)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolCutOutside =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.CutOutside),
                "ToolCutOutside", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.CutOutside)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolCutInside =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.CutInside),
                "ToolCutInside", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.CutInside)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolCutLaterally =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.CutLaterally), "ToolCutLaterally", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.CutLaterally)));

        /// <summary>
        /// Replace and Sprue, like the rest, get a fresh payload per command; the two false flags
        /// are passed unchanged to every command in this class.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolReplace =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Replace),
                "ToolReplace", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Replace)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolSprue =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Sprue),
                "ToolSprue", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Sprue)));

        /// <summary>
        /// The name string here is "Nothing", not "ToolNothing" as the field-name pattern would
        /// give. Any lookup by command name has to use this exact string, while the label and
        /// payload still key on SiEBagelItemType.Nothing.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolNothing =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Nothing),
                "Nothing", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Nothing)));

        /// <summary>
        /// This and the next two commands cover the margin item types EnterMargin, EditMargin and
        /// DeleteMargin. Each is a separate static instance with its own label lookup.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolEnterMargin =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.EnterMargin),
                "ToolEnterMargin", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.EnterMargin)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolEditMargin =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.EditMargin),
                "ToolEditMargin", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.EditMargin)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolDeleteMargin =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.DeleteMargin),
                "ToolDeleteMargin", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.DeleteMargin)));

        /// <summary>
        /// EnterTrimline is a separate item type from the margin commands above, with its own label
        /// and payload.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolEnterTrimline =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.EnterTrimline), "ToolEnterTrimline", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.EnterTrimline)));

        /// <summary>
        /// Reset and ResetModel are two distinct item types and therefore two distinct commands.
        /// Choosing one never implies the other.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolReset =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Reset),
                "ToolReset", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Reset)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolResetModel =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.ResetModel),
                "ToolResetModel", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ResetModel)));

        /// <summary>
        /// Shape, ShapeCircular and ShapeAnatomic are three independent commands, each with its own
        /// item type and label. No grouping between them is expressed in this class.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolShape =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Shape),
                "ToolShape", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Shape)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolShapeCircular =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ShapeCircular), "ToolShapeCircular", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ShapeCircular)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolShapeAnatomic =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ShapeAnatomic), "ToolShapeAnatomic", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ShapeAnatomic)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolReduce =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Reduce),
                "ToolReduce", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Reduce)));

        /// <summary>
        /// The label for ScrewChannel comes from the same lookup as the others, keyed on
        /// SiEBagelItemType.ScrewChannel.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolScrewChannel =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ScrewChannel), "ToolScrewChannel", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ScrewChannel)));

        /// <summary>
        /// The name string is "BioSlider", without the "Tool" prefix the field name carries. A
        /// lookup by name must use "BioSlider".
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolBioSlider =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.BioSlider), 
                "BioSlider", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.BioSlider)));

        /// <summary>
        /// The name string is "RecalculateRestoration", again without the "Tool" prefix, while the
        /// item type in label and payload is SiEBagelItemType.RecalculateRestoration.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolRecalculateRestoration =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
            GetCommandTextResource(SiEBagelItemType.RecalculateRestoration), "RecalculateRestoration",
            typeof(SiCWFM2Common), false, false,
            new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.RecalculateRestoration)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolBuccalCorrelation =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.BuccalCorrelation), "ToolBuccalCorrelation",
                typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.BuccalCorrelation)));

        /// <summary>
        /// ConnectorScale follows the connector naming but is declared here, after
        /// BuccalCorrelation. Its name string is "ToolConnectorScale".
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolConnectorScale =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ConnectorScale), "ToolConnectorScale", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ConnectorScale)));

        /// <summary>
        /// This and the next three commands carry the item types Contact, ContactMesial,
        /// ContactDistal and ContactOcclusal. Each one builds its own message.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolContact =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Contact),
                "ToolContact", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Contact)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolContactMesial =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ContactMesial), "ToolContactMesial", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ContactMesial)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolContactDistal =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ContactDistal), "ToolContactDistal", typeof(SiCWFM2Common), false,
                false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ContactDistal)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolContactOcclusal =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.ContactOcclusal), "ToolContactOcclusal", typeof(SiCWFM2Common),
                false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.ContactOcclusal)));

        /// <summary>
        /// Split and UnSplit are separate commands with separate item types. Nothing here links one
        /// to the other.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolSplit =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.Split),
                "ToolSplit", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.Split)));

        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolUnSplit =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(GetCommandTextResource(SiEBagelItemType.UnSplit),
                "ToolUnSplit", typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.UnSplit)));

        /// <summary>
        /// This is the last command declared. A command added after it also needs a matching
        /// DisplayText line in SiCLanguageManager_CultureChanged, or its label stays in the
        /// language active when the type was first initialised.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2> ToolIncisalVariation =
            new SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>(
                GetCommandTextResource(SiEBagelItemType.IncisalVariation), "ToolIncisalVariation",
                typeof(SiCWFM2Common), false, false,
                new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.IncisalVariation)));
        #endregion

        /// <summary>
        /// Static initializer
        /// </summary>
        static SiCWFM2Common()
        {
            // C# runs the static field initializers above, in declaration order, before this body,
            // so each command with an initializer already exists when the handler is attached, and
            // the handler can use those fields without a null check. Because the class has an
            // explicit static constructor, this runs on first access to a static member. Until
            // some code touches a command, no handler is attached. The subscription is made once
            // and never removed.
            SiCLanguageManager.CultureChanged += SiCLanguageManager_CultureChanged;
        }

        /// <summary>
        /// Eventhandler called when culture changes
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        static void SiCLanguageManager_CultureChanged(object sender, CultureChangeEventArgs e)
        {
            // Each line recomputes a label for the current culture with the same lookup used in
            // the field initializers. Only DisplayText changes, so the command objects, their name
            // strings and their message payloads stay the same instances that callers already
            // hold. The sender and event arguments are not read.
            ToolForm.DisplayText = GetCommandTextResource(SiEBagelItemType.Form);
            ToolFormAdd.DisplayText = GetCommandTextResource(SiEBagelItemType.FormAdd);
            ToolFormSubtract.DisplayText = GetCommandTextResource(SiEBagelItemType.FormSubtract);
            ToolSmooth.DisplayText = GetCommandTextResource(SiEBagelItemType.Smooth);
            // The assignments are independent of each other, so their order here has no effect on
            // the result. A label that fails to load would surface as an exception from the
            // lookup, stopping the lines after it.
            ToolConnectorLines.DisplayText = GetCommandTextResource(SiEBagelItemType.ConnectorLines);
            ToolConnectorEditLine.DisplayText = GetCommandTextResource(SiEBagelItemType.ConnectorEditLine);
            ToolConnectorDragLine.DisplayText = GetCommandTextResource(SiEBagelItemType.ConnectorDragLine);
            ToolConnectorPosition.DisplayText = GetCommandTextResource(SiEBagelItemType.ConnectorPosition);
            ToolContour.DisplayText = GetCommandTextResource(SiEBagelItemType.Contour);
            ToolEditPonticBase.DisplayText = GetCommandTextResource(SiEBagelItemType.EditPonticBase);
            ToolPonticBaseEditLine.DisplayText = GetCommandTextResource(SiEBagelItemType.PonticBaseEditLine);
            ToolPonticBaseDragLine.DisplayText = GetCommandTextResource(SiEBagelItemType.PonticBaseDragLine);
            // Undo's label is refreshed the same way as the editing tools, keyed on its item type.
            ToolUndo.DisplayText = GetCommandTextResource(SiEBagelItemType.Undo);
            ToolCut.DisplayText = GetCommandTextResource(SiEBagelItemType.Cut);
            ToolCutOutside.DisplayText = GetCommandTextResource(SiEBagelItemType.CutOutside);
            ToolCutInside.DisplayText = GetCommandTextResource(SiEBagelItemType.CutInside);
            ToolCutLaterally.DisplayText = GetCommandTextResource(SiEBagelItemType.CutLaterally);
            ToolReplace.DisplayText = GetCommandTextResource(SiEBagelItemType.Replace);
            ToolSprue.DisplayText = GetCommandTextResource(SiEBagelItemType.Sprue);
            // As on every line here, the text is keyed by SiEBagelItemType.Nothing. The name
            // string "Nothing" passed at construction plays no part in the lookup.
            ToolNothing.DisplayText = GetCommandTextResource(SiEBagelItemType.Nothing);
            ToolEnterMargin.DisplayText = GetCommandTextResource(SiEBagelItemType.EnterMargin);
            ToolEditMargin.DisplayText = GetCommandTextResource(SiEBagelItemType.EditMargin);
            ToolDeleteMargin.DisplayText = GetCommandTextResource(SiEBagelItemType.DeleteMargin);
            ToolEnterTrimline.DisplayText = GetCommandTextResource(SiEBagelItemType.EnterTrimline);
            ToolReset.DisplayText = GetCommandTextResource(SiEBagelItemType.Reset);
            ToolResetModel.DisplayText = GetCommandTextResource(SiEBagelItemType.ResetModel);
            ToolShape.DisplayText = GetCommandTextResource(SiEBagelItemType.Shape);
            ToolShapeCircular.DisplayText = GetCommandTextResource(SiEBagelItemType.ShapeCircular);
            ToolShapeAnatomic.DisplayText = GetCommandTextResource(SiEBagelItemType.ShapeAnatomic);
            ToolReduce.DisplayText = GetCommandTextResource(SiEBagelItemType.Reduce);
            ToolScrewChannel.DisplayText = GetCommandTextResource(SiEBagelItemType.ScrewChannel);
            // The "BioSlider" name string given at construction does not matter here. Only the
            // item type decides which text is fetched.
            ToolBioSlider.DisplayText = GetCommandTextResource(SiEBagelItemType.BioSlider);
            // The assignment spans two lines only for length and works like the others, keyed on
            // SiEBagelItemType.RecalculateRestoration.
            ToolRecalculateRestoration.DisplayText =
                GetCommandTextResource(SiEBagelItemType.RecalculateRestoration);
            ToolBuccalCorrelation.DisplayText = GetCommandTextResource(SiEBagelItemType.BuccalCorrelation);
            // ConnectorScale is refreshed here, after BuccalCorrelation, matching its declaration
            // position and not the connector lines earlier in the handler.
            ToolConnectorScale.DisplayText = GetCommandTextResource(SiEBagelItemType.ConnectorScale);
            ToolContact.DisplayText = GetCommandTextResource(SiEBagelItemType.Contact);
            // Mesial, distal and occlusal contact labels are each fetched by their own item type,
            // so changing one resource does not affect the others.
            ToolContactMesial.DisplayText = GetCommandTextResource(SiEBagelItemType.ContactMesial);
            ToolContactDistal.DisplayText = GetCommandTextResource(SiEBagelItemType.ContactDistal);
            ToolContactOcclusal.DisplayText = GetCommandTextResource(SiEBagelItemType.ContactOcclusal);
            // Split and UnSplit labels are refreshed one after the other, each from its own item
            // type.
            ToolSplit.DisplayText = GetCommandTextResource(SiEBagelItemType.Split);
            ToolUnSplit.DisplayText = GetCommandTextResource(SiEBagelItemType.UnSplit);
            ToolEditPonticBase.DisplayText = GetCommandTextResource(SiEBagelItemType.EditPonticBase);
            ToolPonticBaseEditLine.DisplayText = GetCommandTextResource(SiEBagelItemType.PonticBaseEditLine);
            ToolPonticBaseDragLine.DisplayText =
                GetCommandTextResource(SiEBagelItemType.PonticBaseDragLine);
        }
    }
}
