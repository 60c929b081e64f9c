/*
 * Adds an acquisition-mode slider model to the Eos2M view model. Initialize builds the slider, and
 * each update refreshes the generated properties before sending the same range to the slider.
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
public class SiCConfigInEos2MInfoViewModel : _SiCConfigInEos2MInfoViewModel
{
	private SiCSliderModel _acquisitionModeSliderModel;

	public SiCSliderModel AcquisitionModeSliderModel => _acquisitionModeSliderModel;

	public SiCConfigInEos2MInfoViewModel()
	{
		Initialize();
	}

	protected override void Initialize()
	{
		base.Initialize();
		_acquisitionModeSliderModel = new SiCSliderModel();
	}

	protected override void OnUpdate(SiSConfigInEos2MInfo data)
	{
		// The generated update runs first. The slider, which must already exist from Initialize,
		// is updated afterwards through the SiIDataMerger interface.
		base.OnUpdate(data);
		((SiIDataMerger)AcquisitionModeSliderModel).Update(data.m_AcquisitionMode);
	}
}
