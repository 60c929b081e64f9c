/*
 * Holds the text shown in a tooth tooltip. It keeps the international tooth number and converts it
 * to the active numbering scheme each time ToothNumber is read.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.ToothSelector
{
    internal class SiCToolTipInfo
    {
        /// <summary>
        /// Stored in international numbering so that a later odontogram switch changes the
        /// displayed number without rebuilding this object.
        /// </summary>
        readonly uint _internationalToothNumber;

        string _restorationType;
        string _designMode;
        string _machineDescription;
        string _materialDescription;

        public string DesignMode
        {
            get { return _designMode; }
        }

        public string MachineDescription
        {
            get { return _machineDescription; }
        }

        public string MaterialDescription
        {
            get { return _materialDescription; }
        }

        public string RestorationType
        {
            get { return _restorationType; }
        }

        public uint ToothNumber
        {
            // Converts on every read, so the result follows whichever odontogram is active at that
            // moment.
            get { return SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(_internationalToothNumber); }
        }

        public SiCToolTipInfo(SiSRestorationElementSelectionInfo restorationElementSelectionInfo)
        {
            _internationalToothNumber = restorationElementSelectionInfo.nToothNumber;
            // Builds a resource key by prefixing "IDS_" to the enum's name and translates it with
            // "" as the second argument. Machine and material stay null here and in the
            // tooth-number-only constructor, and that constructor also leaves restoration type and
            // design mode null.
            _restorationType = SiCLanguageManager.TranslateString(string.Concat("IDS_", restorationElementSelectionInfo.eType), "");
            _designMode = SiCLanguageManager.TranslateString(string.Concat("IDS_", restorationElementSelectionInfo.eDesignMode), "");
            _machineDescription = null;
            _materialDescription = null;
        }

        public SiCToolTipInfo(uint internationalToothNumber)
        {
            _internationalToothNumber = internationalToothNumber;
        }        
    }
}
