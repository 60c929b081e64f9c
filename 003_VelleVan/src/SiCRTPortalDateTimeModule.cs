/// <summary>
/// Module functions of the portal date/time message.
/// </summary>
internal static unsafe class SiCRTPortalDateTimeModule
{
	/// <summary>
	/// Copies the message at pSource into pTarget.
	/// </summary>
	internal static void CopyMessage(SiCRTMessageGUIPortalDateTimeLevel2* pTarget, SiCRTMessageGUIPortalDateTimeLevel2* pSource)
	{
		*pTarget = *pSource;
	}

	/// <summary>
	/// The data of the message.
	/// </summary>
	internal static SiSMessageGUIPortalDateTimeData* Data(SiCRTMessageGUIPortalDateTimeLevel2* pMessage)
	{
		return (SiSMessageGUIPortalDateTimeData*)SiCRTMessageLayout.Data(pMessage);
	}

	/// <summary>
	/// The field values of the native data.
	/// </summary>
	internal static object[] Values(SiSMessageGUIPortalDateTimeData* pData)
	{
		return VelleVan.SiCRTConverter.Values(typeof(VelleVan.Consts.SiSMessageGUIPortalDateTimeData), (byte*)pData);
	}

	/// <summary>
	/// The managed data made from the values that Values read.
	/// </summary>
	internal static VelleVan.Consts.SiSMessageGUIPortalDateTimeData FromValues(object[] values)
	{
		return VelleVan.SiCRTConverter.Assign(new VelleVan.Consts.SiSMessageGUIPortalDateTimeData(), values);
	}
}
