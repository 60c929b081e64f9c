/*
 * Adds a slider model for the volume level to the generated camera config view model. The slider
 * model is created in Initialize during construction and is refreshed from each update's volume
 * range after the base class has applied all other fields.
 */
namespace SiCommonGUI.ViewModel.Data
{
    public class SiCConfigELCCamInfoViewModel : _SiCConfigELCCamInfoViewModel
    {
        private SiCommonGUI.Controls.SiCSliderModel _volumeLevelSliderModel;

        public SiCConfigELCCamInfoViewModel()
        {
            Initialize();
        }
        
        public SiCommonGUI.Controls.SiCSliderModel VolumeLevelSliderModel { get { return _volumeLevelSliderModel; } }
      
        protected override void Initialize()
        {
            base.Initialize();
            _volumeLevelSliderModel = new Controls.SiCSliderModel();

        }

        protected override void OnUpdate(VelleVan.Consts.SiSConfigELCCamInfo data)
        {
            base.OnUpdate(data);

            ((FenraNo.Base.SiIDataMerger)VolumeLevelSliderModel).Update(data.m_VolumeLevel);

        }
    }
}
