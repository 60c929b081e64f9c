/*
 * Default active corner settings: auto-expand on mouse over is on. Reading ProductMenuCommands
 * throws ArgumentOutOfRangeException, so any configuration whose menu commands are read must
 * override it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace SiCommonGUI.Configuration
{
    public class SiCActiveCornerConfigurationDefault : SiIActiveCornerConfiguration
    {
        public virtual bool IsAutoExpandOnMouseOverActive => true;

        public virtual List<Tuple<ICommand, string, string>> ProductMenuCommands => throw new ArgumentOutOfRangeException();
    }
}
