/*
 * Copies a SiSConfigInEos2Info record into an acquisition-mode range object and a
 * complete-reconstruction flag. The range object is created together with its field. It is then
 * passed to UpdateRangeInfo with the incoming range, and its setter is never used here. The flag
 * changes only when the record's nullable value is present, and the base update runs afterwards.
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
public abstract class _SiCConfigInEos2InfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigInEos2Info>
{
	private SiSRangeInfo _acquisitionMode = new SiSRangeInfo();

	private bool _completeReconstruction;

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

	public virtual bool CompleteReconstruction
	{
		get
		{
			return _completeReconstruction;
		}
		set
		{
			if (_completeReconstruction != value)
			{
				_completeReconstruction = value;
				OnPropertyChanged("CompleteReconstruction");
			}
		}
	}

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigInEos2Info updateInfo)
	{
		SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(AcquisitionMode, updateInfo.m_AcquisitionMode);
		// A null m_completeReconstruction keeps the previous flag, so the record must send false
		// explicitly to clear it.
		if (updateInfo.m_completeReconstruction.HasValue)
		{
			CompleteReconstruction = updateInfo.m_completeReconstruction.Value;
		}
		base.OnUpdate(updateInfo);
	}
}
