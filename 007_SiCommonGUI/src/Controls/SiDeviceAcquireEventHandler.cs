/*
 * Event delegate following the sender-plus-arguments pattern, carrying a DeviceAcquireEventArgs.
 */
namespace SiCommonGUI.Controls;

public delegate void DeviceAcquireEventHandler(object sender, DeviceAcquireEventArgs e);
