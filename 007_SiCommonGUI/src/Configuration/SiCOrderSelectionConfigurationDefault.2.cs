/*
 * Default order selection setting: returns a fixed order selection view mode unless a derived
 * configuration overrides it.
 */
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    public class SiCOrderSelectionConfigurationDefault : SiIOrderSelectionConfiguration
    {
        public virtual SiEOrderSelectionViewMode OrderSelectionViewMode { get { return SiEOrderSelectionViewMode.CERECMode; } }
    }
}
