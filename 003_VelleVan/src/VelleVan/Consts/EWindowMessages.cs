namespace VelleVan.Consts
{
    /// <summary>
    /// The Windows messages that the GUI forwards to the native scene window (their Windows values).
    /// </summary>
    public enum EWindowMessages
    {
        WM_RESIZE = 0x0005,
        WM_KILLFOCUS = 0x0008,
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_MOUSEMOVE = 0x0200,
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_LBUTTONDBLCLK = 0x0203,
        WM_RBUTTONDOWN = 0x0204,
        WM_RBUTTONUP = 0x0205,
        WM_RBUTTONDBLCLK = 0x0206,
        WM_MBUTTONDOWN = 0x0207,
        WM_MBUTTONUP = 0x0208,
        WM_MBUTTONDBLCLK = 0x0209,
        WM_MOUSEWHEEL = 0x020A,
        WM_XBUTTONDOWN = 0x020B,
        WM_XBUTTONUP = 0x020C,
        WM_XBUTTONDBLCLK = 0x020D,
        WM_CAPTURECHANGED = 0x0215,
        WM_MOUSELEAVE = 0x02A3
    }
}
