/*
 * Copies a SiSConfigInEosBlueInfo record into bindable properties for a description, an
 * acquisition-mode range, a COM port, a baud rate, and the lists offered for the port and the
 * rate. OnUpdate skips the description and COM port strings when they are null or flagged by
 * IsIgnore. It updates the range object in place through UpdateRangeInfo. The baud rate and both
 * lists are overwritten on every update, and the record then goes to the base update.
 */
using System.Collections.Generic;
using System.ComponentModel;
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
public abstract class _SiCConfigInEosBlueInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigInEosBlueInfo>
{
	private SiSRangeInfo _acquisitionMode = new SiSRangeInfo();

	private string _description;

	private string _cOMPort;

	private uint _uBaudrate;

	private List<string> _cOMPortList;

	private List<uint> _baudrateList;

	public virtual string Description
	{
		get
		{
			return _description;
		}
		set
		{
			if (_description != value)
			{
				_description = value;
				OnPropertyChanged("Description");
			}
		}
	}

	public virtual SiSRangeInfo AcquisitionMode
	{
		get
		{
			return _acquisitionMode;
		}
		set
		{
			if (_acquisitionMode != value)
			{
				_acquisitionMode = value;
				OnPropertyChanged("AcquisitionMode");
			}
		}
	}

	public virtual string COMPort
	{
		get
		{
			return _cOMPort;
		}
		set
		{
			if (_cOMPort != value)
			{
				_cOMPort = value;
				OnPropertyChanged("COMPort");
			}
		}
	}

	public virtual uint UBaudrate
	{
		get
		{
			return _uBaudrate;
		}
		set
		{
			if (_uBaudrate != value)
			{
				_uBaudrate = value;
				OnPropertyChanged("UBaudrate");
			}
		}
	}

	public virtual List<string> COMPortList
	{
		get
		{
			return _cOMPortList;
		}
		set
		{
			// Comparison is by reference, so only a different list instance raises COMPortList;
			// BaudrateList behaves the same way.
			if (_cOMPortList != value)
			{
				_cOMPortList = value;
				OnPropertyChanged("COMPortList");
			}
		}
	}

	public virtual List<uint> BaudrateList
	{
		get
		{
			return _baudrateList;
		}
		set
		{
			if (_baudrateList != value)
			{
				_baudrateList = value;
				OnPropertyChanged("BaudrateList");
			}
		}
	}

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigInEosBlueInfo updateInfo)
	{
		if (updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
		{
			Description = updateInfo.m_sDescription;
		}
		SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(AcquisitionMode, updateInfo.m_AcquisitionMode);
		if (updateInfo.m_sCOMPort != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCOMPort))
		{
			COMPort = updateInfo.m_sCOMPort;
		}
		// The baud rate has no skip rule, so a record carrying 0 replaces a current 115200 with 0.
		UBaudrate = updateInfo.m_uBaudrate;
		// Both lists are stored exactly as received, and a null list in the record is stored as
		// null.
		COMPortList = updateInfo.m_aCOMPortList;
		BaudrateList = updateInfo.m_aBaudrateList;
		base.OnUpdate(updateInfo);
	}
}
