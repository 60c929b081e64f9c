/// <summary>
/// Module functions of the portal date/time message.
/// </summary>
internal static unsafe class Module1
{
	/// <summary>
	/// Copies the message at pSource into pTarget.
	/// </summary>
	internal static void mzq(SiCRTMessageGUIPortalDateTimeLevel2* pTarget, SiCRTMessageGUIPortalDateTimeLevel2* pSource)
	{
		*pTarget = *pSource;
	}

	/// <summary>
	/// The data of the message.
	/// </summary>
	internal static SiSMessageGUIPortalDateTimeData* mzr(SiCRTMessageGUIPortalDateTimeLevel2* pMessage)
	{
		return (SiSMessageGUIPortalDateTimeData*)SiCRTMessageLayout.Data(pMessage);
	}

	/// <summary>
	/// The field values of the native data.
	/// </summary>
	internal static object[] mzp(SiSMessageGUIPortalDateTimeData* pData)
	{
		return VelleVan.SiCRTConverter.Values(typeof(VelleVan.Consts.SiSMessageGUIPortalDateTimeData), (byte*)pData);
	}

	/// <summary>
	/// The managed data made from the values that mzp read.
	/// </summary>
	internal static VelleVan.Consts.SiSMessageGUIPortalDateTimeData hkq(object[] values)
	{
		return VelleVan.SiCRTConverter.Assign(new VelleVan.Consts.SiSMessageGUIPortalDateTimeData(), values);
	}
}
