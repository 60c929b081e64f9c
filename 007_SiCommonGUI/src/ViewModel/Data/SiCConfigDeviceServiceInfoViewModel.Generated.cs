/*
 * Holds a device type and a list of service items taken from a SiSConfigDeviceServiceInfo record.
 * OnUpdate sets DeviceType only when the incoming value is not _undefined, but always replaces
 * ServiceListe, and then hands the record to the base class.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Base;
using SiCommonGUI.Controls;
using SiCommonGUI.Resources;
using FenraNo.Base;
using FenraNo.Converters;
using FenraNo.Helpers;
using FenraNo.Resources.Images;
using FenraNo.SiError;
using SiErrorLogDoIt;
namespace SiCommonGUI.ViewModel.Data;
public abstract class _SiCConfigDeviceServiceInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigDeviceServiceInfo>
{
	private SiEDeviceType _deviceType;

	private List<SiSConfigDeviceServiceItemInfo> _serviceListe;

	public virtual SiEDeviceType DeviceType
	{
		get
		{
			return _deviceType;
		}
		set
		{
			if (_deviceType != value)
			{
				_deviceType = value;
				OnPropertyChanged("DeviceType");
			}
		}
	}

	public virtual List<SiSConfigDeviceServiceItemInfo> ServiceListe
	{
		get
		{
			return _serviceListe;
		}
		set
		{
			// Lists are compared by reference: a new list with equal items still raises a
			// notification, while edits inside the same list raise none.
			if (_serviceListe != value)
			{
				_serviceListe = value;
				OnPropertyChanged("ServiceListe");
			}
		}
	}

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigDeviceServiceInfo updateInfo)
	{
		if (updateInfo.m_eDeviceType != SiEDeviceType._undefined)
		{
			DeviceType = updateInfo.m_eDeviceType;
		}
		// There is no skip rule here, so a null list in the record clears ServiceListe.
		ServiceListe = updateInfo.m_aServiceListe;
		base.OnUpdate(updateInfo);
	}
}
