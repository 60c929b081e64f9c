using System.Collections.Generic;
using System.ComponentModel;

using FenraNo.Base;
using VelleVan.Consts;

using NLog;

namespace SiCommonGUI.ViewModel.Data {
	using Consts;

	/// <summary>
	/// ViewModel for model class SiSConfigQCCCamInfo
	/// </summary>
	[SiGeneratedClass("SiCommonGUI.CodeGen GenerateBinding 5.1", SiBindSupportMode.RootElement)]
	public abstract class _SiCConfigQCCCamInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigQCCCamInfo> {

		#region fields

		private string _description;
		private bool _playSound;
		/// <summary>
		/// Created eagerly because OnUpdate merges into the existing instance through
		/// UpdateRangeInfo rather than replacing it.
		/// </summary>
		private SiSRangeInfo _volumeLevel = new SiSRangeInfo();
		private int _playSoundId;
		private int _selectedSoundId;
		private List<SiSKeyValuePair> _soundList;
		private int _selectedShadeGuideId;
		private List<SiSKeyValuePair> _shadeGuideList;
		private bool _shadeDetectionEnabled;
		private bool _calibrationNotificationEnabled;
		private string _nextCalibrationDate;
		private bool _shadeDetectionAvailable;
		private string _newCustomSoundPath;
		private string _customSoundText;
		private string _customSoundFilename;
		private string _customSoundDirectory;
		private bool _newCustomSoundSpecified;
		private bool _isCameraAutoStartAvailable;
		private bool _isCameraAutoStartEnabled;

		#endregion fields

		#region properties

		/// <summary>Translated description to play a verbal form of the sound registration.</summary>
		public virtual string Description {
			get { return _description; }
			set { if(this._description != value) { this._description = value; this.OnPropertyChanged("Description"); } }
		}
		
		/// <summary>Play sound defined by SoundId.</summary>
		public virtual bool PlaySound {
			get { return _playSound; }
			set { if(this._playSound != value) { this._playSound = value; this.OnPropertyChanged("PlaySound"); } }
		}
		
		/// <summary>
		/// The slider values for the volume level.
		/// </summary>
		public virtual SiSRangeInfo VolumeLevel {
			get { return _volumeLevel; }
			// Reference comparison: a merge that changes members of the same SiSRangeInfo instance
			// raises no change notification here.
			set { if(_volumeLevel != value) { _volumeLevel = value; this.OnPropertyChanged("VolumeLevel"); } }
		}
		
		/// <summary>The id of the sound to play.</summary>
		public virtual int PlaySoundId {
			get { return _playSoundId; }
			set { if(this._playSoundId != value) { this._playSoundId = value; this.OnPropertyChanged("PlaySoundId"); } }
		}
		
		/// <summary>The id of the sound selected in the combobox.</summary>
		public virtual int SelectedSoundId {
			get { return _selectedSoundId; }
			set { if(this._selectedSoundId != value) { this._selectedSoundId = value; this.OnPropertyChanged("SelectedSoundId"); } }
		}
		
		/// <summary>The list of all camera sounds.</summary>
		public virtual List<SiSKeyValuePair> SoundList {
			get { return _soundList; }
			// Reference comparison only: mutating the same list raises no notification; a new list
			// instance must be assigned for bound views to refresh.
			set { if(_soundList != value) { _soundList = value; this.OnPropertyChanged("SoundList"); } }
		}
		
		/// <summary>The id of the shade guide selected in the combobox.</summary>
		public virtual int SelectedShadeGuideId {
			get { return _selectedShadeGuideId; }
			set { if(this._selectedShadeGuideId != value) { this._selectedShadeGuideId = value; this.OnPropertyChanged("SelectedShadeGuideId"); } }
		}
		
		/// <summary>The list of all shade guides.</summary>
		public virtual List<SiSKeyValuePair> ShadeGuideList {
			get { return _shadeGuideList; }
			set { if(_shadeGuideList != value) { _shadeGuideList = value; this.OnPropertyChanged("ShadeGuideList"); } }
		}
		
		/// <summary>Flag indicating if shade detection is enabled.</summary>
		public virtual bool ShadeDetectionEnabled {
			get { return _shadeDetectionEnabled; }
			set { if(this._shadeDetectionEnabled != value) { this._shadeDetectionEnabled = value; this.OnPropertyChanged("ShadeDetectionEnabled"); } }
		}
		
		/// <summary>Flag if notification for camera calibration is to be enabled.</summary>
		public virtual bool CalibrationNotificationEnabled {
			get { return _calibrationNotificationEnabled; }
			set { if(this._calibrationNotificationEnabled != value) { this._calibrationNotificationEnabled = value; this.OnPropertyChanged("CalibrationNotificationEnabled"); } }
		}
		
		/// <summary>The date for the next camera calibration.</summary>
		public virtual string NextCalibrationDate {
			get { return _nextCalibrationDate; }
			set { if(this._nextCalibrationDate != value) { this._nextCalibrationDate = value; this.OnPropertyChanged("NextCalibrationDate"); } }
		}
		
		/// <summary>The availability of the shade detection algorithm version used.</summary>
		public virtual bool ShadeDetectionAvailable {
			get { return _shadeDetectionAvailable; }
			set { if(this._shadeDetectionAvailable != value) { this._shadeDetectionAvailable = value; this.OnPropertyChanged("ShadeDetectionAvailable"); } }
		}
		
		/// <summary>New custom sound path.</summary>
		public virtual string NewCustomSoundPath {
			get { return _newCustomSoundPath; }
			set { if(this._newCustomSoundPath != value) { this._newCustomSoundPath = value; this.OnPropertyChanged("NewCustomSoundPath"); } }
		}
		
		/// <summary>Custom sound text.</summary>
		public virtual string CustomSoundText {
			get { return _customSoundText; }
			set { if(this._customSoundText != value) { this._customSoundText = value; this.OnPropertyChanged("CustomSoundText"); } }
		}
		
		/// <summary>Custom sound file name.</summary>
		public virtual string CustomSoundFilename {
			get { return _customSoundFilename; }
			set { if(this._customSoundFilename != value) { this._customSoundFilename = value; this.OnPropertyChanged("CustomSoundFilename"); } }
		}
		
		/// <summary>Custom sound file directory.</summary>
		public virtual string CustomSoundDirectory {
			get { return _customSoundDirectory; }
			set { if(this._customSoundDirectory != value) { this._customSoundDirectory = value; this.OnPropertyChanged("CustomSoundDirectory"); } }
		}
		
		/// <summary>New custom sound unspecified flag.</summary>
		public virtual bool NewCustomSoundSpecified {
			get { return _newCustomSoundSpecified; }
			set { if(this._newCustomSoundSpecified != value) { this._newCustomSoundSpecified = value; this.OnPropertyChanged("NewCustomSoundSpecified"); } }
		}
		
		/// <summary>Optional flag provided to indicate whether the camera acquisition may be triggered from the ICA view now.</summary>
		public virtual bool IsCameraAutoStartAvailable {
			get { return _isCameraAutoStartAvailable; }
			set { if(this._isCameraAutoStartAvailable != value) { this._isCameraAutoStartAvailable = value; this.OnPropertyChanged("IsCameraAutoStartAvailable"); } }
		}
		
		/// <summary>Flag that defines if shots automatically start acquisition with sharpness 4.</summary>
		public virtual bool IsCameraAutoStartEnabled {
			get { return _isCameraAutoStartEnabled; }
			set { if(this._isCameraAutoStartEnabled != value) { this._isCameraAutoStartEnabled = value; this.OnPropertyChanged("IsCameraAutoStartEnabled"); } }
		}

		#endregion properties

		#region overrides

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		protected virtual void Initialize() {
		}

		/// <summary>
		/// Update the data in this instance with the data in the given config object.
		/// This overload overrides the <see cref="OnUpdate"/> method defined in the
		/// <see cref="SiCModelBasedViewModel{T}"/> base class. While inside this method
		/// the <see cref="SiCModelBasedViewModel{T}.IsUpdateFromModel"/> support property
		/// is set to true. It is set back to false when all data was updated.
		/// </summary>
		/// <param name="updateInfo">The instance to merge with.</param>
		protected override void OnUpdate(SiSConfigQCCCamInfo updateInfo) {
			// Update(...) will determine which members of data to ignore.
			// Either updateInfo is fully used or in ignore mode a new instance is returned.
			// In ignore mode the  source may therefore be null.

			if(updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription)) {
				// String members are applied only when present and not the ignore marker, so a
				// partial update leaves the current value untouched.
				Description = updateInfo.m_sDescription;
			}
			// Plain bool and int members have no ignore state and are always overwritten, so a
			// partial update resets them to whatever the source carries.
			PlaySound = updateInfo.m_bPlaySound;
			// Merged in place into the existing VolumeLevel instance instead of assigning a new
			// one.
			SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(VolumeLevel, updateInfo.m_VolumeLevel);
			PlaySoundId = updateInfo.m_iPlaySoundId;
			SelectedSoundId = updateInfo.m_iSelectedSoundId;
			// Assigned unconditionally, so a null list in the source clears the current list.
			SoundList = updateInfo.m_SoundList;
			SelectedShadeGuideId = updateInfo.m_iSelectedShadeGuideId;
			ShadeGuideList = updateInfo.m_ShadeGuideList;
			ShadeDetectionEnabled = updateInfo.m_bShadeDetectionEnabled;
			CalibrationNotificationEnabled = updateInfo.m_bCalibrationNotificationEnabled;
			if(updateInfo.m_sNextCalibrationDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sNextCalibrationDate)) {
				NextCalibrationDate = updateInfo.m_sNextCalibrationDate;
			}
			// Nullable flags are applied only when set; null means keep the current value.
			if(updateInfo.m_tsShadeDetectionAvailable != null) {
				ShadeDetectionAvailable = updateInfo.m_tsShadeDetectionAvailable.Value;
			}
			// The derived OnUpdate reads NewCustomSoundPath after this merge to decide whether a
			// custom sound must be reloaded.
			if(updateInfo.m_sNewCustomSoundPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sNewCustomSoundPath)) {
				NewCustomSoundPath = updateInfo.m_sNewCustomSoundPath;
			}
			if(updateInfo.m_sCustomSoundText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundText)) {
				CustomSoundText = updateInfo.m_sCustomSoundText;
			}
			if(updateInfo.m_sCustomSoundFilename != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundFilename)) {
				CustomSoundFilename = updateInfo.m_sCustomSoundFilename;
			}
			if(updateInfo.m_sCustomSoundDirectory != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundDirectory)) {
				CustomSoundDirectory = updateInfo.m_sCustomSoundDirectory;
			}
			if(updateInfo.m_tsNewCustomSoundSpecified != null) {
				NewCustomSoundSpecified = updateInfo.m_tsNewCustomSoundSpecified.Value;
			}
			if(updateInfo.m_tsIsCameraAutoStartAvailable != null) {
				IsCameraAutoStartAvailable = updateInfo.m_tsIsCameraAutoStartAvailable.Value;
			}
			if(updateInfo.m_tsIsCameraAutoStartEnabled != null) {
				IsCameraAutoStartEnabled = updateInfo.m_tsIsCameraAutoStartEnabled.Value;
			}

			// base class
			base.OnUpdate(updateInfo);
		}

		#endregion overrides
	}
}
