using System;

namespace SiCommonGUI.Managers.SystemInformation
{
    /// <summary>
    /// Describes a monitored property whose value changed. All values are carried as strings.
    /// </summary>
    public class SiCSystemInformationValueChangedEventArgs : EventArgs
    {
        public string property = "";
        public string oldValue = "";
        public string newValue = "";
    }
}
