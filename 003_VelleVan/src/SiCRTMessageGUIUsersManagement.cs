using System.Runtime.InteropServices;

/// <summary>
/// Size fixes 64 bytes; the long field gives 8-byte alignment only.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct SiCMessageGUIUsersManagement
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct SiCRTMessageGUIUsersManagementCallback
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct SiCRTMessageGUIUsersManagement
{
	private long m_data;

	internal unsafe void SetMessagingPointer(SiCRTMessageGUIUsersManagement* pMessage)
	{
		fixed (SiCRTMessageGUIUsersManagement* self = &this)
		{
			SiCRTMessageLayout.SetMessagingPointer(self, sizeof(SiCRTMessageGUIUsersManagement), pMessage);
		}
	}

	/// <summary>
	/// The user-management data: the message (64 bytes) holds a pointer to it, as the data
	/// (88 bytes) does not fit inline.
	/// </summary>
	internal unsafe SiSUsersManagementInfo* SUsersManagementInfo()
	{
		fixed (SiCRTMessageGUIUsersManagement* self = &this)
		{
			return *(SiSUsersManagementInfo**)SiCRTMessageLayout.Data(self);
		}
	}
}

/// <summary>
/// User-management payload occupies 88 bytes; keep Size in step with the native side.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct SiSUsersManagementInfo
{
	private long m_data;
}
