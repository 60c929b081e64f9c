/*
 * Copies a SiSConfigDeviceInfo record into eight bindable properties covering device serial, name,
 * type, interface, status icon, status, info text and family. OnUpdate writes each incoming field
 * through its property setter. Null or IsIgnore-flagged strings and enums equal to _undefined keep
 * the current value, so a partial record updates only the fields it carries. The base update runs
 * after these fields are copied.
 */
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
public abstract class _SiCConfigDeviceInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigDeviceInfo>
{
	private uint _deviceSerialNo;

	private string _deviceName;

	private SiEDeviceType _deviceType;

	private string _interface;

	private SiEDeviceStatusIcon _statusIcon;

	private SiEDeviceStatus _deviceStatus;

	private string _infoText;

	private SiEDeviceFamily _deviceFamily;

	/// <summary>
	/// Every property here uses the same setter. It compares the new value with the stored one, and
	/// only on a change stores it and calls OnPropertyChanged with the property's name, so writing
	/// an equal value raises nothing.
	/// </summary>
	public virtual uint DeviceSerialNo
	{
		get
		{
			return _deviceSerialNo;
		}
		set
		{
			if (_deviceSerialNo != value)
			{
				_deviceSerialNo = value;
				OnPropertyChanged("DeviceSerialNo");
			}
		}
	}

	public virtual string DeviceName
	{
		get
		{
			return _deviceName;
		}
		set
		{
			if (_deviceName != value)
			{
				_deviceName = value;
				OnPropertyChanged("DeviceName");
			}
		}
	}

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

	public virtual string Interface
	{
		get
		{
			return _interface;
		}
		set
		{
			if (_interface != value)
			{
				_interface = value;
				OnPropertyChanged("Interface");
			}
		}
	}

	public virtual SiEDeviceStatusIcon StatusIcon
	{
		get
		{
			return _statusIcon;
		}
		set
		{
			if (_statusIcon != value)
			{
				_statusIcon = value;
				OnPropertyChanged("StatusIcon");
			}
		}
	}

	public virtual SiEDeviceStatus DeviceStatus
	{
		get
		{
			return _deviceStatus;
		}
		set
		{
			if (_deviceStatus != value)
			{
				_deviceStatus = value;
				OnPropertyChanged("DeviceStatus");
			}
		}
	}

	public virtual string InfoText
	{
		get
		{
			return _infoText;
		}
		set
		{
			if (_infoText != value)
			{
				_infoText = value;
				OnPropertyChanged("InfoText");
			}
		}
	}

	public virtual SiEDeviceFamily DeviceFamily
	{
		get
		{
			return _deviceFamily;
		}
		set
		{
			if (_deviceFamily != value)
			{
				_deviceFamily = value;
				OnPropertyChanged("DeviceFamily");
			}
		}
	}

	/// <summary>
	/// Empty hook that the concrete subclass constructor calls; overrides may add setup here.
	/// </summary>
	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigDeviceInfo updateInfo)
	{
		// The serial has no skip rule, so a record carrying 0 replaces an earlier serial such as
		// 1234 with 0.
		DeviceSerialNo = updateInfo.m_uiDeviceSerialNo;
		// A record that sends only a status leaves DeviceName as it was, because null strings are
		// skipped.
		if (updateInfo.m_sDeviceName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDeviceName))
		{
			DeviceName = updateInfo.m_sDeviceName;
		}
		// _undefined acts as "not sent" for every enum field in this method.
		if (updateInfo.m_eDeviceType != SiEDeviceType._undefined)
		{
			DeviceType = updateInfo.m_eDeviceType;
		}
		if (updateInfo.m_sInterface != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sInterface))
		{
			Interface = updateInfo.m_sInterface;
		}
		if (updateInfo.m_eStatusIcon != SiEDeviceStatusIcon._undefined)
		{
			StatusIcon = updateInfo.m_eStatusIcon;
		}
		if (updateInfo.m_eDeviceStatus != SiEDeviceStatus._undefined)
		{
			DeviceStatus = updateInfo.m_eDeviceStatus;
		}
		if (updateInfo.m_sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sInfoText))
		{
			InfoText = updateInfo.m_sInfoText;
		}
		if (updateInfo.m_eDeviceFamily != SiEDeviceFamily._undefined)
		{
			DeviceFamily = updateInfo.m_eDeviceFamily;
		}
		base.OnUpdate(updateInfo);
	}
}
