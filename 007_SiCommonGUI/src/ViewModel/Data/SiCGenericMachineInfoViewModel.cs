using SiCommonGUI.Controls;
using FenraNo.Base;

namespace SiCommonGUI.ViewModel.Data;

/// <summary>
/// Adds three slider models on top of the generated machine data. They are created in Initialize
/// and fed from the range records in OnUpdate.
/// </summary>
public class SiCGenericMachineInfoViewModel : _SiCGenericMachineInfoViewModel
{
	#region Constructors ------------------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	public SiCGenericMachineInfoViewModel ()
	{
        // This call creates the slider models. Any code that reads the slider properties before
        // this point sees null.
        Initialize ();
	}
	#endregion ----------------------------------------------------------------

	#region Properties --------------------------------------------------------
    /// <summary>
    /// Slider der Bohrerdurchmesser vom Händler
    /// </summary>
    public SiCSliderModel InstrumentDiameterSliderModel
    {
        get { return _instrumentDiameterSliderModel; }
    }
    /// <summary>
    /// Slider Achse A
    /// </summary>
    public SiCSliderModel AxisASliderModel
    {
        get { return _axisASliderModel; }
    }
    /// <summary>
    /// Slider Achse B
    /// </summary>
    public SiCSliderModel AxisBSliderModel
    {
        get { return _axisBSliderModel; }
    }
    #endregion ----------------------------------------------------------------

    #region Member variables --------------------------------------------------
    /// <summary>
    /// Slider der Bohrerdurchmesser vom Händler
    /// </summary>
    private SiCSliderModel _instrumentDiameterSliderModel;
    /// <summary>
    /// Slider Achse A
    /// </summary>
    private SiCSliderModel _axisASliderModel;
    /// <summary>
    /// Slider Achse B
    /// </summary>
    private SiCSliderModel _axisBSliderModel;
    #endregion ----------------------------------------------------------------

    #region Private methods ---------------------------------------------------
    /// <summary>
    /// Calls base.Initialize first, then creates the sliders. The getters have no setters, so these
    /// instances stay the same for the lifetime of the object.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        _instrumentDiameterSliderModel = new SiCSliderModel();
        _axisASliderModel = new SiCSliderModel();
        _axisBSliderModel = new SiCSliderModel();
    }    

	/// <summary>
    /// Update the property data with the data from the specified _data structure
    /// </summary>
    /// <param name="data">What to update</param>
    protected override void OnUpdate (VelleVan.Consts.SiSGenericMachineInfo data)
    {
        // The base update runs first so the generated properties and range records are set before
        // the sliders merge the same range data.
        base.OnUpdate(data);
        
        ((SiIDataMerger)InstrumentDiameterSliderModel).Update (data.m_InstrumentDiameterSlider);
        ((SiIDataMerger)AxisASliderModel).Update (data.m_AxisASlider);
        ((SiIDataMerger)AxisBSliderModel).Update (data.m_AxisBSlider);
    }
    #endregion ----------------------------------------------------------------
}
