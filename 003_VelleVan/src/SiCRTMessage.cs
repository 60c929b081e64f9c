using System.Runtime.InteropServices;

/// <summary>
/// Runtime record of the messages that have no record of their own: the message base, a pointer
/// to the data record (laid out by SiCRTConverter for the data type), then the messaging pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct SiCRTMessage
{
	private long m_data;

	internal unsafe void SetMessagingPointer(SiCRTMessage* pMessage)
	{
		fixed (SiCRTMessage* self = &this)
		{
			SiCRTMessageLayout.SetMessagingPointer(self, sizeof(SiCRTMessage), pMessage);
		}
	}

	/// <summary>
	/// The data record that the message points to.
	/// </summary>
	internal unsafe void* Data()
	{
		fixed (SiCRTMessage* self = &this)
		{
			return *(void**)SiCRTMessageLayout.Data(self);
		}
	}
}
