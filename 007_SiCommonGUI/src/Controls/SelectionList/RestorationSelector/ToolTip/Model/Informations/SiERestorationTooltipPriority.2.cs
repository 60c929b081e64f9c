/*
 * Assigns explicit tooltip priority numbers with gaps between the ranges; members that share a
 * number are equal as values.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    internal enum SiERestorationToolTipPriority
    {
        /// <summary>
        /// Bridge, Guide, Model and Multilayer all equal 5, so a cast from 5 cannot tell which of
        /// them was meant.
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
        WorkIndicator = 31,
        RestorationType = 200,
        DesignMode = 210,
        Material = 300,
        DrillParameter = 310
    }
}
