/*
 * Defines the same pair of opaque native-class blocks as the other configuration namespaces,
 * keeping sizes of 104 and 8 bytes, so only the type names differ.
 */
namespace CerecConnect4_7 {
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Only the first 8 of these 104 bytes are named by the field below, and the rest is padding set
  /// by Size.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=104)]
  [System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal unsafe struct SiCCerecConnectConfiguration4_7_Proxy {
  
    private long nativeData;
  }
  
  
  /// <summary>
  /// The declared size equals the single long field, so no padding is added.
  /// </summary>
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
  [System.Runtime.CompilerServices.NativeCppClassAttribute()]
  internal struct SiCCerecConnectConfiguration4_7_Wrapper {
  
    private long nativeData;
  }
}
