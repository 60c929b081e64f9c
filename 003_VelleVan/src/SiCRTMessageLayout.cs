using System;
using System.Runtime.InteropServices;

/// <summary>
/// Layout shared by the native messages: the message base (HeaderSize bytes), then the data
/// inline, or a pointer to it where the message is too small to hold it; the runtime record
/// (SiCRTMessage...) adds the messaging pointer as its last 8 bytes. Example:
/// SiCMessageGUIShowSurvey (104) = 48 + SiSSurveyData (56), SiCRTMessageGUIShowSurvey = 104 + 8.
/// </summary>
internal static unsafe class SiCRTMessageLayout
{
	internal const int HeaderSize = 48;

	/// <summary>
	/// Zeroed native memory, freed with Marshal.FreeHGlobal.
	/// </summary>
	internal static IntPtr Alloc(int size)
	{
		IntPtr p = Marshal.AllocHGlobal(size);
		Marshal.Copy(new byte[size], 0, p, size);
		return p;
	}

	internal static void* Data(void* pMessage)
	{
		return (byte*)pMessage + HeaderSize;
	}

	internal static void SetMessagingPointer(void* pMessage, int size, void* pMessaging)
	{
		*(void**)((byte*)pMessage + size - sizeof(void*)) = pMessaging;
	}
}
