/*
 * Holds the camera configuration values of a selection list item as bindable properties and copies
 * incoming SiSConfigELCCamInfo data into them. Each setter stores the value and raises a change
 * notification only when it differs from the current one, so repeating an update with equal data
 * notifies nothing. OnUpdate applies optional fields only when they carry a value and always
 * overwrites the rest. It then hands the data on to the base list class. Initialize is an empty
 * hook for derived classes.
 */
using System.Collections.Generic;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Represents the ConfigELCCam data part of a selection list config item.
    /// </summary>
    public abstract class _SiCConfigELCCamInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigELCCamInfo>
    {

        private string _description;
        private bool _playSound;
        /// <summary>
        /// Starts as a fresh range object rather than null, because OnUpdate passes the current
        /// object to UpdateRangeInfo instead of replacing it.
        /// </summary>
        private SiSRangeInfo _volumeLevel = new SiSRangeInfo();
        private bool _enableAcquisitionHints;
        private bool _acquisitionHints;
        private int _playSoundId;
        private int _selectedSoundId;
        private List<SiSKeyValuePair> _soundList;
        private string _lastCalibration;
        private bool _isAutoStartActive;

        /// <summary>
        /// User-editable description.
        /// </summary>
        public virtual string Description
        {
            get { return _description; }
            set
            {
                if( _description == value )
                    return;
                
                _description = value;
                // The name string must match the property name exactly for WPF bindings to
                // refresh, and the same holds for every setter below.
                OnPropertyChanged( "Description" );
            }
        }

        /// <summary>
        /// Play sound after successful scan
        /// </summary>
        public virtual bool PlaySound
        {
            get { return _playSound; }
            set
            {
                if( _playSound == value )
                    return;
                
                _playSound = value;
                OnPropertyChanged( "PlaySound" );
            }
        }

        /// <summary>
        /// Volume level
        /// </summary>
        public virtual SiSRangeInfo VolumeLevel
        {
            get { return _volumeLevel; }
            set
            {
                if( _volumeLevel == value )
                    return;
                
                _volumeLevel = value;
                OnPropertyChanged( "VolumeLevel" );
            }
        }

        /// <summary>
        /// Enable acquisition hints
        /// </summary>
        public virtual bool EnableAcquisitionHints
        {
            get { return _enableAcquisitionHints; }
            set
            {
                if( _enableAcquisitionHints == value )
                    return;
                
                _enableAcquisitionHints = value;
                OnPropertyChanged( "EnableAcquisitionHints" );
            }
        }

        /// <summary>
        /// Acquisition hints
        /// </summary>
        public virtual bool AcquisitionHints
        {
            get { return _acquisitionHints; }
            set
            {
                if( _acquisitionHints == value )
                    return;
                
                _acquisitionHints = value;
                OnPropertyChanged( "AcquisitionHints" );
            }
        }

        /// <summary>
        /// Sound number to play after successful scan
        /// </summary>
        public virtual int PlaySoundId
        {
            get { return _playSoundId; }
            set
            {
                if( _playSoundId == value )
                    return;
                
                _playSoundId = value;
                OnPropertyChanged( "PlaySoundId" );
            }
        }

        /// <summary>
        /// Selected sound ID
        /// </summary>
        public virtual int SelectedSoundId
        {
            get { return _selectedSoundId; }
            set
            {
                if( _selectedSoundId == value )
                    return;
                
                _selectedSoundId = value;
                OnPropertyChanged( "SelectedSoundId" );
            }
        }

        /// <summary>
        /// List of available sounds
        /// </summary>
        public virtual List<SiSKeyValuePair> SoundList
        {
            get { return _soundList; }
            set
            {
                // List<T> is compared by reference, so a new list with the same entries still
                // raises a SoundList change, while edits made inside the current list raise none.
                if( _soundList == value )
                    return;
                
                _soundList = value;
                OnPropertyChanged( "SoundList" );
            }
        }

        /// <summary>
        /// Calibration file name to be used for last restore
        /// </summary>
        public virtual string LastCalibration
        {
            get { return _lastCalibration; }
            set
            {
                if( _lastCalibration == value )
                    return;
                
                _lastCalibration = value;
                OnPropertyChanged( "LastCalibration" );
            }
        }

        /// <summary>
        /// Is CERICADA in AUTO START mode
        /// </summary>
        public virtual bool IsAutoStartActive
        {
            get { return _isAutoStartActive; }
            set
            {
                if( _isAutoStartActive == value )
                    return;
                
                _isAutoStartActive = value;
                OnPropertyChanged( "IsAutoStartActive" );
            }
        }
        
        /// <summary>
        /// SiCConfigELCCamInfoViewModel overrides this hook and calls it from its constructor to
        /// create its slider model.
        /// </summary>
        protected virtual void Initialize() {}

        protected override void OnUpdate( SiSConfigELCCamInfo updateInfo )
        {
            // Text fields are applied only when present and not the ignore template, so a sender
            // can leave the current text untouched. For example, a null m_sDescription keeps the
            // old description.
            if( updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription) )
            {
                Description = updateInfo.m_sDescription;
            }

            PlaySound = updateInfo.m_bPlaySound;
            // The existing VolumeLevel object is handed to UpdateRangeInfo together with the
            // incoming range, rather than being replaced by it.
            UpdateRangeInfo(VolumeLevel, updateInfo.m_VolumeLevel);
            EnableAcquisitionHints = updateInfo.m_bEnableAcquisitionHints;
            // Nullable flags act as optional fields: when the update has no value,
            // AcquisitionHints keeps its previous state. Plain bools such as PlaySound and
            // EnableAcquisitionHints are overwritten on every update.
            if( updateInfo.m_tsAcquisitionHints.HasValue )
            {
                AcquisitionHints = updateInfo.m_tsAcquisitionHints.Value;
            }

            // Sound ids and the sound list are always overwritten, so a null m_SoundList clears
            // SoundList.
            PlaySoundId = updateInfo.m_iPlaySoundId;
            SelectedSoundId = updateInfo.m_iSelectedSoundId;
            SoundList = updateInfo.m_SoundList;
            if( updateInfo.m_sLastCalibration != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sLastCalibration) )
            {
                LastCalibration = updateInfo.m_sLastCalibration;
            }

            if( updateInfo.m_tsIsAutoStartActive.HasValue )
            {
                IsAutoStartActive = updateInfo.m_tsIsAutoStartActive.Value;
            }

            // The base class sees the update only after every property above has been set.
            base.OnUpdate( updateInfo );
        }
    }
}
