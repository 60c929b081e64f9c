namespace SiCommonGUI.Controls.Acquire;

/// <summary>
/// Specifies the available targets for a GUI countdown display.
/// </summary>
public enum SiEGUICountdownTarget
{
    /// <summary>
    /// Default is 0 and is also the value of an unset target.
    /// </summary>
    Default,
    Acq3DScene
}
