namespace SiCommonGUI.Consts;

using SiCommonGUI.Helpers;

/// <summary>
/// The window messages and system commands that the main window's message hook handles.
/// </summary>
public static class WIN32
{
    public const uint WM_CLOSE = 0x0010,
                      WM_SETCURSOR = 0x0020,
                      WM_GETMINMAXINFO = 0x0024,
                      WM_INPUT = 0x00FF,
                      WM_SYSCOMMAND = 0x0112,
                      WM_DEVICECHANGE = 0x0219,
                      WM_TOUCH = 0x0240;

    /// <summary>
    /// WM_SYSCOMMAND: the low four bits of wParam are used by the system; wParam &amp; SC_PARAMETERS
    /// is the command.
    /// </summary>
    public const uint SC_PARAMETERS = 0xFFF0,
                      SC_MAXIMIZE = 0xF030;

    /// <summary>
    /// The message the spaceball driver registers for its input.
    /// </summary>
    public static readonly uint WM_SPACEBALL = SiCWin32Helper.RegisterWindowMessage("SpaceWareMessage00");

    /// <summary>
    /// The message another program posts to start a workflow action (wParam mode, lParam action);
    /// registered by name, so a sender that registers the same name posts the same message.
    /// </summary>
    public static readonly uint WM_CADCAM_WORKFLOW = SiCWin32Helper.RegisterWindowMessage("WM_CADCAM_WORKFLOW");
}
