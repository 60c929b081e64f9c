/*
 * Default active corner settings: auto-expand on mouse-over is on, and the product menu command
 * list has no usable default value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Views;
using SiCommonGUI.Effects;
using FenraNo;
using System.Windows.Interactivity;
using FenraNo.Controls.Basic;
using FenraNo.StepMenu;
using SiCommonGUI.PresentationLogic;
using FenraNo.Common;
using VelleVan.Helpers;
using SiCommonGUI.Helpers;
using FenraNo.Manager;
using System.ServiceModel;
using System.Windows.Threading;

namespace SiCommonGUI.Configuration
{
    public class SiCActiveCornerConfigurationDefault : SiIActiveCornerConfiguration
    {
        public virtual bool IsAutoExpandOnMouseOverActive { get { return true; } }

        /// <summary>
        /// Each tuple pairs a command with two strings. The default getter throws
        /// ArgumentOutOfRangeException, so any configuration whose menu commands are read must
        /// override it.
        /// </summary>
        public virtual List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                throw new ArgumentOutOfRangeException();

            }
        }
    }
}
