/*
 * The WFA survey message has the same 112-byte layout as the GUI survey message. It pins itself
 * and reads its SiSSurveyData payload in place, at the address that SiCRTMessageLayout.Data
 * returns.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct SiCMessageWFAShowSurvey
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct SiCRTMessageWFAShowSurveyCallback
{
	private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
public struct SiCRTMessageWFAShowSurvey
{
	private long m_data;

	internal unsafe void SetMessagingPointer(SiCRTMessageWFAShowSurvey* pMessage)
	{
		fixed (SiCRTMessageWFAShowSurvey* self = &this)
		{
			// Here sizeof gives the 112 declared bytes, not the eight of m_data, so the layout
			// helper sees the whole block.
			SiCRTMessageLayout.SetMessagingPointer(self, sizeof(SiCRTMessageWFAShowSurvey), pMessage);
		}
	}

	/// <summary>
	/// The survey data, held inline.
	/// </summary>
	internal unsafe SiSSurveyData* SSurveyData()
	{
		fixed (SiCRTMessageWFAShowSurvey* self = &this)
		{
			return (SiSSurveyData*)SiCRTMessageLayout.Data(self);
		}
	}
}
