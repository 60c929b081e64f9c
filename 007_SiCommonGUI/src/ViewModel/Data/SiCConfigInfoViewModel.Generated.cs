/*
 * Holds the single SiEConfig value of a SiSConfigInfo record and passes the record on to the base
 * update.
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
public abstract class _SiCConfigInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigInfo>
{
	private SiEConfig _config;

	public virtual SiEConfig Config
	{
		get
		{
			return _config;
		}
		set
		{
			if (_config != value)
			{
				_config = value;
				OnPropertyChanged("Config");
			}
		}
	}

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigInfo updateInfo)
	{
		// The value is copied on every update with no skip check, and the setter raises Config
		// only when the value changes.
		Config = updateInfo.m_eConfig;
		base.OnUpdate(updateInfo);
	}
}
