/*
 * Defines the GUI-side media player mode and maps the shared media player action onto it, reducing
 * every action other than ViewMode to Ignore.
 */
using VelleVan.Consts;
using SiCommonResources.Conversion;
using System.Windows.Controls;
using System.Windows;
using SiCommonGUI.Controls.Messaging;
using SiCommonGUI.PropertyDependancy.Binding.Generic;
using SiCommonGUI.PropertyDependancy.Notify.Consts;

namespace SiCommonGUI.Controls.Acquire
{
    public enum SiEGUIMediaPlayerMode
    {
        Ignore,
        ViewMode
    }

    public static class SiEGUIMediaPlayerModeExtensions
    {
        /// <summary>
        /// For example, SiEMediaPlayerAction.ViewMode yields ViewMode, while any other action value
        /// reaches the default branch and keeps the Ignore set at the start.
        /// </summary>
        public static SiEGUIMediaPlayerMode ConvertToSiEMediaPlayerMode(this VelleVan.Consts.SiEMediaPlayerAction target)
        {
            var result = SiEGUIMediaPlayerMode.Ignore;

            switch (target)
            {
                case SiEMediaPlayerAction.ViewMode:
                    result = SiEGUIMediaPlayerMode.ViewMode;
                    break;

                default:
                    break;
            }

            return result;
        }
    }
}
