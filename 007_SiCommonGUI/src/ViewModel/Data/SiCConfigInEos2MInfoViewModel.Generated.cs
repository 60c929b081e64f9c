/*
 * Copies a SiSConfigInEos2MInfo record into a single acquisition-mode range object, then passes
 * the record to the base update.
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
public abstract class _SiCConfigInEos2MInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigInEos2MInfo>
{
	private SiSRangeInfo _acquisitionMode = new SiSRangeInfo();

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

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigInEos2MInfo updateInfo)
	{
		// The AcquisitionMode instance created with its field is passed to UpdateRangeInfo
		// together with the incoming range; the setter is not called here.
		SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(AcquisitionMode, updateInfo.m_AcquisitionMode);
		base.OnUpdate(updateInfo);
	}
}
