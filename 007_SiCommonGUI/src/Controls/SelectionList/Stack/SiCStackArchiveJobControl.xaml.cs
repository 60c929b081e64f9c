/*
 * Declares a control with no logic of its own. It only registers its type as the default style
 * key, so its whole look comes from the theme style for SiCStackArchiveJobControl.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.CustomElements;
using SiCommonGUI.Controls.MinMaxControl;
using SiCommonGUI.EventArgConverters;
using SiCommonGUI.Input;
using SiCommonGUI.Managers;
using SiCommonGUI.Managers.Statistic;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Command;
using FenraNo.References;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackArchiveJobControl : Control
    {
        static SiCStackArchiveJobControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackArchiveJobControl), new FrameworkPropertyMetadata(typeof(SiCStackArchiveJobControl)));
        }
    }
}
