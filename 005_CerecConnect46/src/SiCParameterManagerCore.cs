/*
 * Declares one opaque 320-byte value type marked as a native C++ class.
 */
using System.Runtime.InteropServices;


/// <summary>
/// Size=320 pads past the one 8-byte field.
/// </summary>
[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=320)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[System.Runtime.CompilerServices.NativeCppClassAttribute()]
internal unsafe struct SiCParameterManagerCore {

  private long nativeData;
}
