/*
 * Lists the device type codes for service, where an uninitialized value defaults to eDTS_Unknown
 * (zero).
 */
using System;
#pragma warning disable 1591

namespace VelleVan.Consts
{
	#region SiEDeviceTypeService

	public enum SiEDeviceTypeService
	{	// Service용 Device Type
		eDTS_Unknown = 0,

		eDTS_MCX5 = 1,

	}

	#endregion
}
