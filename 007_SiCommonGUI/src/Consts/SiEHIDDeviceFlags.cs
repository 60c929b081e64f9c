namespace SiCommonGUI.Consts;

using System;

/// <summary>
/// The state of the GUI that the HID device manager is told with each raw input message.
/// </summary>
[Flags]
public enum SiEHIDDeviceFlags
{
    eHDF_TouchLocked = 1,
}
