/*
 * Adds a slider model for the acquisition mode to the Eos2 view model. Initialize creates the
 * slider, and OnUpdate passes the same range record to it after the generated properties have been
 * refreshed.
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
public class SiCConfigInEos2InfoViewModel : _SiCConfigInEos2InfoViewModel
{
	private SiCSliderModel _acquisitionModeSliderModel;

	public SiCSliderModel AcquisitionModeSliderModel => _acquisitionModeSliderModel;

	public SiCConfigInEos2InfoViewModel()
	{
		Initialize();
	}

	protected override void Initialize()
	{
		base.Initialize();
		_acquisitionModeSliderModel = new SiCSliderModel();
	}

	protected override void OnUpdate(SiSConfigInEos2Info data)
	{
		// The slider is created only in Initialize, so the constructor must have called Initialize
		// before any update reaches this point.
		base.OnUpdate(data);
		((SiIDataMerger)AcquisitionModeSliderModel).Update(data.m_AcquisitionMode);
	}
}
