/*
 * Read-only settings for the active corner: an auto-expand flag and a list of menu entries, each
 * an ICommand paired with two strings.
 */
namespace SiCommonGUI.Configuration
{
    using System;
    using System.Collections.Generic;

    public interface SiIActiveCornerConfiguration
    {
        public bool IsAutoExpandOnMouseOverActive { get; }
        public List<Tuple<System.Windows.Input.ICommand, string, string >> ProductMenuCommands { get; }           
    }
}
