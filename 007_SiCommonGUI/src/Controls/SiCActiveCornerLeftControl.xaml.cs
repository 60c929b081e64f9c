using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Managers;
using FenraNo.CustomControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace SiCommonGUI.Controls
{
    public partial class SiCActiveCornerLeftControl : ItemsControl
    {
        public SiCActiveCornerLeftControl()
        {
            InitializeComponent();

            #region add commands from CommonPlatform configuration

            AddProductMenuCommands();

            //iterate over list of icon configuration items (command, icon and text)
            //dynamically add new icons to corners
            int containerZOrder = dictActiveCornerLeftToIconBrush.Count;
            foreach (var cmd in dictActiveCornerLeftToIconBrush.Keys)
            {
                SiCDockIconPresenterControlActiveCorner icon = new SiCDockIconPresenterControlActiveCorner();
                icon.BindIconLabelFrontTextProperty(TranslateAreaTypeToKey(cmd));
                icon.SetDockItemBrush(TranslateAreaTypeToIconBrush(cmd));
                icon.DockIcon.Command = cmd;

                //bind visibility of product menu item according to cmd.IsVisible
                var visBinding = new Binding
                {
                    Mode = BindingMode.OneWay,
                    Source = cmd,
                    Path = new PropertyPath("IsVisible"),
                    Converter = new FenraNo.Converter.SiCUniversalVisibilityConverterExtension(FenraNo.Converter.VisibilityConverterMode.eHiddenIfFalse)
                };
                // Hidden rather than collapsed, so invisible product commands keep their slot in
                // the layout.
                icon.DockIcon.SetBinding(Button.VisibilityProperty, visBinding);

                //to prevent the icons from overlapping we need to set explicit zorder values accordingly since inverting the layout order is not an option
                //inversion of the z-order is the default behavior of SiCPriorityStackPanel though, hence we set the zorder to descending values (count -> 0)
                icon.SetValue(SiCPriorityStackPanel.PriorityProperty, containerZOrder--);

                Items.Add(icon);
                string cmdString = cmd.ToString();
                if (cmd is RoutedUICommand)
                {
                    cmdString = (cmd as RoutedUICommand).Text;
                }
                AutomationProperties.SetAutomationId(icon, icon.GetType().Name + cmdString);
                AutomationProperties.SetAutomationId(icon.DockIcon, icon.DockIcon.GetType().Name + cmdString);
            }
            #endregion
        }

        #region helpers

        private void AddProductMenuCommands()
        {
            List<Tuple<ICommand, string, string>> productMenuCommands = SiCConfigurationManager.Instance.Configuration.ActiveCornerConfiguration.ProductMenuCommands;
            foreach (var item in productMenuCommands)
            {
                AddMenuCommand(item.Item1, item.Item2, item.Item3);
            }
        }

        private void AddMenuCommand(ICommand cmd, string textResKey, string brushResKey)
        {
            Brush brush = Application.Current.TryFindResource(brushResKey) as Brush;
            // A command is skipped only when both brush and text key are missing. One of them
            // alone is enough to build an icon.
            if (brush == null && string.IsNullOrEmpty(textResKey))
            {
                return;
            }
            // The dictionaries are static and shared by all left corner controls; a command that
            // is added again replaces its earlier entry.
            dictActiveCornerLeftToIconBrush[cmd] = brush;
            DictActiveCornerLeftTotextResKey[cmd] = textResKey;
        }

        /// <summary>
        /// Looks up the icon brush registered for a command
        /// </summary>
        private static Brush TranslateAreaTypeToIconBrush(ICommand pICommand)
        {
            Brush brush = null;
            if (dictActiveCornerLeftToIconBrush.ContainsKey(pICommand))
            {
                brush = dictActiveCornerLeftToIconBrush[pICommand];
            }

            return brush;
        }

        private static string TranslateAreaTypeToKey(ICommand pICommand)
        {
            if (!DictActiveCornerLeftTotextResKey.ContainsKey(pICommand))
            {
                return "";
            }
            return DictActiveCornerLeftTotextResKey[pICommand];
        }

        #endregion

        private static Dictionary<ICommand, Brush> dictActiveCornerLeftToIconBrush = new Dictionary<ICommand, Brush>();

        private static readonly Dictionary<ICommand, string> DictActiveCornerLeftTotextResKey = new Dictionary<ICommand, string>();
    }
}
