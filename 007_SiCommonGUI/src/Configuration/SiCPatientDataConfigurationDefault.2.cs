/*
 * Default patient data settings as fixed flags: date selector, upper-case start, whole selection
 * bar, archive item count and restoration grid are on; the alternative input card structure,
 * mandatory indicators and the add-scan icon are off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Configuration
{
    public class SiCPatientDataConfigurationDefault : SiIPatientDataConfiguration
    {
        public virtual Boolean IsDateSelectorVisible { get { return true; } }

        public virtual Boolean StartWithUpperCase { get { return true; } }

        public virtual Boolean ShowPatientDataInputCardWithAlternativeStructure { get { return false; } }

        public virtual Boolean ShowMandatoryIndicators { get { return false; } }

        public virtual Boolean ShowWholeSelectionBar { get { return true; } }

        public virtual Boolean ShowArchiveItemsCount { get { return true; } }

        public virtual Boolean IsDetailsRestorationGridVisible { get { return true; } }

        public virtual Boolean UseAddScanIconInsteadOfAddPatientIcon { get { return false; } }
    }
}
