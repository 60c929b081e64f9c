using System.Runtime.InteropServices;

/// <summary>
/// Runtime record of a query of the core that the GUI answers: the message base, a pointer to
/// the data record, the answer (4-byte integer, padded to 8), then the messaging pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct SiCRTQueryMessage
{
	private long m_data;

	internal unsafe void SetMessagingPointer(SiCRTQueryMessage* pMessage)
	{
		fixed (SiCRTQueryMessage* self = &this)
		{
			SiCRTMessageLayout.SetMessagingPointer(self, sizeof(SiCRTQueryMessage), pMessage);
		}
	}

	internal unsafe void* Data()
	{
		fixed (SiCRTQueryMessage* self = &this)
		{
			return *(void**)SiCRTMessageLayout.Data(self);
		}
	}

	internal unsafe void SetAnswer(int answer)
	{
		fixed (SiCRTQueryMessage* self = &this)
		{
			*(int*)((byte*)SiCRTMessageLayout.Data(self) + sizeof(void*)) = answer;
		}
	}
}
