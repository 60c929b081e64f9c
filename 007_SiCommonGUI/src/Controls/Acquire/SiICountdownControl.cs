namespace SiCommonGUI.Controls.Acquire;
/// <summary>
/// Defines a contract for a countdown timer control that can be started, stopped, and configured for different GUI
/// targets.
/// </summary>
public interface SiICountdownControl
{
    bool IsEnabled { get; set; }

    SiEGUICountdownTarget CurrentGUICountdownTarget { get; set; }

    string ID { get; set; }

    /// <summary>
    /// Takes a whole number of seconds; the contract sets no range, so zero or negative values are
    /// left to the implementation.
    /// </summary>
    void ShowCountdown(int seconds);

    void Start();

    void Restart();

    void Stop();
}
