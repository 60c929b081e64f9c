/*
 * Exposes a single routed UI command, created once in a static field and owned by
 * SiCRestorationElementCommands, so every reader of the property gets the same instance.
 */
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Commands
{
    public static class SiCRestorationElementCommands
    {
        private static readonly RoutedUICommand restorationElementCommand = new RoutedUICommand("Click on Restortionselector Item", "RestorationElementCommand", typeof(SiCRestorationElementCommands));

        /// <summary>
        /// The Element Click Command
        /// </summary>
        public static RoutedUICommand RestorationElementCommand
        {
            get { return restorationElementCommand; }
        }
    }
}
