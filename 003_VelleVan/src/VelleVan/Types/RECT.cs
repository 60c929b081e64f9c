using System.Runtime.InteropServices;

namespace VelleVan.Types
{
    /// <summary>
    /// A rectangle in pixels, as the Win32 RECT: left and top inclusive, right and bottom exclusive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
