/*
 * Priority values for restoration tool tip informations, grouped into numeric bands with gaps
 * between them.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    using System;

    /// <summary>
    /// Priority of the informations shown in a restoration tool tip.
    /// </summary>
    internal enum SiERestorationToolTipPriority
    {
        /// <summary>
        /// Members sharing a value are equal once cast to a number, so a value of 5 cannot show
        /// which of these four it came from.
        /// </summary>
        Bridge = 5,
        Guide = 5,
        Model = 5,
        Multilayer = 5,

        Attachment = 10,
        Bar = 10,
        Connector = 10,
        ModelElement = 10,
        RestorationElement = 10,

        Notification = 20,

        Progress = 30,
        /// <summary>
        /// WorkIndicator sits one above Progress, leaving room in the band.
        /// </summary>
        WorkIndicator = 31,

        RestorationType = 200,
        DesignMode = 210,

        Material = 300,
        DrillParameter = 310,
        DentureTeeth = 320,
    }
}
