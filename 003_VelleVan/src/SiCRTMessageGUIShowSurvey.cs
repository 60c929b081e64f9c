/*
 * Declares fixed-size byte blocks: each struct names only one long field, and StructLayout's Size
 * pads it to its full length. SiCRTMessageGUIShowSurvey pins its own address and hands it to
 * SiCRTMessageLayout, both to set its messaging pointer and to locate its payload.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct SiCMessageGUIShowSurvey
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct SiCRTMessageGUIShowSurveyCallback
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
public struct SiCRTMessageGUIShowSurvey
{
	private long m_data;

	internal unsafe void SetMessagingPointer(SiCRTMessageGUIShowSurvey* pMessage)
	{
		fixed (SiCRTMessageGUIShowSurvey* self = &this)
		{
			SiCRTMessageLayout.SetMessagingPointer(self, sizeof(SiCRTMessageGUIShowSurvey), pMessage);
		}
	}

	/// <summary>
	/// The survey data, held inline.
	/// </summary>
	internal unsafe SiSSurveyData* SSurveyData()
	{
		fixed (SiCRTMessageGUIShowSurvey* self = &this)
		{
			// The payload address is cast directly, unlike the users-management message, which
			// reads a pointer stored at that address.
			return (SiSSurveyData*)SiCRTMessageLayout.Data(self);
		}
	}
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct SiSSurveyData
{
	private long m_data;
}
