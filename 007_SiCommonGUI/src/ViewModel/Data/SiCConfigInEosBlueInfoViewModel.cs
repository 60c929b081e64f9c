/*
 * Adds an acquisition-mode slider model to the EosBlue view model. Initialize creates the slider,
 * and OnUpdate hands it the record's range after the generated properties are set.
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
public class SiCConfigInEosBlueInfoViewModel : _SiCConfigInEosBlueInfoViewModel
{
	private SiCSliderModel _acquisitionModeSliderModel;

	public SiCSliderModel AcquisitionModeSliderModel => _acquisitionModeSliderModel;

	public SiCConfigInEosBlueInfoViewModel()
	{
		Initialize();
	}

	protected override void Initialize()
	{
		base.Initialize();
		_acquisitionModeSliderModel = new SiCSliderModel();
	}

	protected override void OnUpdate(SiSConfigInEosBlueInfo data)
	{
		// The slider must already exist from the constructor's Initialize call; the generated
		// update runs before it.
		base.OnUpdate(data);
		((SiIDataMerger)AcquisitionModeSliderModel).Update(data.m_AcquisitionMode);
	}
}
