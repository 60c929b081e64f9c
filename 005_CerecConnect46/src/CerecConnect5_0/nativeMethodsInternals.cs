/*
 * Adds a third pair of opaque native-class blocks with the same 104-byte and 8-byte layouts, so
 * code written for one pair can work with these sizes unchanged.
 */
namespace CerecConnect5_0 {
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Sequential layout with Size=104 fixes the total size whatever fields are declared.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=104)]
  [System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal unsafe struct SiCCerecConnectConfiguration5_0_Proxy {
  
    private long nativeData;
  }
  
  
  /// <summary>
  /// The 8-byte size is exactly the long field.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal struct SiCCerecConnectConfiguration5_0_Wrapper {
  
    private long nativeData;
  }
}
