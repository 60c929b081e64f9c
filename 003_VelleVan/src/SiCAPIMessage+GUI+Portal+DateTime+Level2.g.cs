using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct SiSPortalComDateTimeInfo {
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct SiSMessageGUIPortalDateTimeData {
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
[NativeCppClass]
public struct SiCRTMessageGUIPortalDateTimeLevel2 {
}
