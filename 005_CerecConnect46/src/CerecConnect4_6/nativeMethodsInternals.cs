/*
 * Declares two opaque value types marked as native C++ classes, giving managed code fixed-size
 * blocks of 104 and 8 bytes that it can hold by value without access to their contents.
 */
namespace CerecConnect4_6 {
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Size=104 reserves 104 bytes even though only one 8-byte field is declared, so the other 96
  /// bytes have no name.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=104)]
  [System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal unsafe struct SiCCerecConnectConfiguration4_6_Proxy {
  
    private long nativeData;
  }
  
  
  /// <summary>
  /// Here the single long field fills the whole declared 8 bytes.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal struct SiCCerecConnectConfiguration4_6_Wrapper {
  
    private long nativeData;
  }
}
