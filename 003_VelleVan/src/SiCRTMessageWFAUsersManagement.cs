/*
 * An opaque 72-byte block; only its first eight bytes are named.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct SiCRTMessageWFAUsersManagement
{
	private long m_data;
}
