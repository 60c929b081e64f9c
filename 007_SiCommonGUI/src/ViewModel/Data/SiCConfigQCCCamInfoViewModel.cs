using System;
using System.Runtime.CompilerServices;
using System.Windows;

using SiCommonServices;
using SiCommonResources.Properties;
using VelleVan.Consts;
using SiCommonGUI.Media;
using SiCommonGUI.Controls;
using FenraNo.Base;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Combined settings for the CoDiagnostic camera.
    /// </summary>
    public class SiCConfigQCCCamInfoViewModel : _SiCConfigQCCCamInfoViewModel
    {
        #region singleton
        
        #endregion singleton
        #region construction/destruction

        /// <summary>
        /// Initialize is virtual and the generated base never calls it, so each concrete view model
        /// calls it here; an override therefore runs before any subclass constructor body that
        /// might follow.
        /// </summary>
        public SiCConfigQCCCamInfoViewModel()
        {
            // Initialize runs before any OnUpdate, so VolumeLevelSliderModel exists when the first
            // update arrives.
            Initialize();
        }

        #endregion construction/destruction

        #region properties

        /// <summary>
        /// Created in Initialize, so it is null only if Initialize was skipped; OnUpdate casts it
        /// to SiIDataMerger and would fail on null.
        /// </summary>
        private SiCSliderModel _volumeLevelSliderModel;
        public SiCSliderModel VolumeLevelSliderModel
        {
            get { return _volumeLevelSliderModel; }
        }

        #endregion properties

        #region overrides

        /// <summary>
        /// Calls base.Initialize first so that any setup in the generated layer is done before the
        /// slider model is created.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _volumeLevelSliderModel = new SiCSliderModel();
        }

        /// <summary>
        /// Update the data in this instance with the data in the given config object.
        /// This overload overrides the <see cref="OnUpdate"/> method defined in the
        /// <see cref="SiCModelBasedViewModel{T}"/> base class. While inside this method
        /// the <see cref="SiCModelBasedViewModel{T}.IsUpdateFromModel"/> support property
        /// is set to true. It is set back to false when all data was updated.
        /// </summary>
        /// <param name="data">The instance to merge with.</param>
        protected override void OnUpdate(SiSConfigQCCCamInfo data)
        {
            // keep values
            string newCustomSoundPath = NewCustomSoundPath;
            // Both values are captured before base.OnUpdate, because the generated merge may
            // overwrite them and the comparison below needs the values from before the update.
            string customSoundText = CustomSoundText;

            // inherited
            base.OnUpdate(data);

            //Update VolumeLevel, which is a Range value
            ((SiIDataMerger)VolumeLevelSliderModel).Update(data.m_VolumeLevel);

            // update sound for caries screen, if a new custom sound has been played;
            // preview sound does not work on first time after app start
            if (string.IsNullOrEmpty(NewCustomSoundPath) && !string.IsNullOrEmpty(CustomSoundText))
            {
                // Reload only when the text actually changed or a new custom sound path had been
                // set before this update; an unchanged text with no pending path leaves the loaded
                // sound alone.
                if ((CustomSoundText != customSoundText) || !string.IsNullOrEmpty(newCustomSoundPath))
                {
                    // Plain concatenation, so CustomSoundDirectory must already end with a
                    // separator; a null part is treated as empty by string concatenation.
                    string Filename = CustomSoundDirectory + CustomSoundFilename;
                    SiCSoundController.Instance.LoadCameraVolumeLevelCCTCustomSound(Filename);
                }
            }
        }

        #endregion overrides
    }
}
