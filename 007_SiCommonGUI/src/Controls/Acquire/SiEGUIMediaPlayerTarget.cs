namespace SiCommonGUI.Controls.Acquire;

/// <summary>
/// Specifies the target for displaying or hosting the media player within the graphical user interface.
/// </summary>
public enum SiEGUIMediaPlayerTarget
{
    /// <summary>
    /// Default is 0 and is also the value of an unset target.
    /// </summary>
    Default,
    AcqLiveView,
    CrystalLayer
}
