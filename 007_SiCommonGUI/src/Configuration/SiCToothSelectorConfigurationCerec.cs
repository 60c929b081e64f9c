using System.Xml.Serialization;
using FenraNo;
using FenraNo.Arch;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// cerec speficic implementation of the configuration interface for the toothselector (archview)
    /// </summary>
    internal class SiCToothSelectorConfigurationCerec : SiCToothSelectorConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool AreConnectorsVisibleRegardlessOfRestorationType => true;
    }
}
