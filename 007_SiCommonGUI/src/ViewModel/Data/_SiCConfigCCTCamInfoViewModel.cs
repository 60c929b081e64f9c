/*
 * A partial view-model class that copies a SiSConfigCCTCamInfo record into bindable properties.
 * These cover the description, sound playback and selection, a volume range, shade-guide choice
 * and detection, calibration notification and date, custom sound path, text, file name and
 * directory, and camera auto-start. OnUpdate copies the record field by field through setters that
 * call OnPropertyChanged only on a change. Plain values and lists are always overwritten. Strings
 * are skipped when null or flagged by IsIgnore, and nullable flags are skipped when they are
 * empty. The volume range is updated in place, and the base update runs last.
 */
using System.Collections.Generic;
using System.ComponentModel;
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
public abstract partial class _SiCConfigCCTCamInfoViewModel
{
	private string _description;

	private bool _playSound;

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

	private string _customSoundFilename;

	private string _customSoundDirectory;

	private bool _newCustomSoundSpecified;

	private bool _isCameraAutoStartAvailable;

	private bool _isCameraAutoStartEnabled;

	public virtual string Description
	{
		get
		{
			return _description;
		}
		set
		{
			if (_description != value)
			{
				_description = value;
				OnPropertyChanged("Description");
			}
		}
	}

	public virtual bool PlaySound
	{
		get
		{
			return _playSound;
		}
		set
		{
			if (_playSound != value)
			{
				_playSound = value;
				OnPropertyChanged("PlaySound");
			}
		}
	}

	public virtual int PlaySoundId
	{
		get
		{
			return _playSoundId;
		}
		set
		{
			if (_playSoundId != value)
			{
				_playSoundId = value;
				OnPropertyChanged("PlaySoundId");
			}
		}
	}

	public virtual int SelectedSoundId
	{
		get
		{
			return _selectedSoundId;
		}
		set
		{
			if (_selectedSoundId != value)
			{
				_selectedSoundId = value;
				OnPropertyChanged("SelectedSoundId");
			}
		}
	}

	public virtual List<SiSKeyValuePair> SoundList
	{
		get
		{
			return _soundList;
		}
		set
		{
			// The comparison is by reference, so a new list raises SoundList even when its entries
			// are equal, while edits inside the current list raise nothing; ShadeGuideList works
			// the same way.
			if (_soundList != value)
			{
				_soundList = value;
				OnPropertyChanged("SoundList");
			}
		}
	}

	public virtual int SelectedShadeGuideId
	{
		get
		{
			return _selectedShadeGuideId;
		}
		set
		{
			if (_selectedShadeGuideId != value)
			{
				_selectedShadeGuideId = value;
				OnPropertyChanged("SelectedShadeGuideId");
			}
		}
	}

	public virtual List<SiSKeyValuePair> ShadeGuideList
	{
		get
		{
			return _shadeGuideList;
		}
		set
		{
			if (_shadeGuideList != value)
			{
				_shadeGuideList = value;
				OnPropertyChanged("ShadeGuideList");
			}
		}
	}

	public virtual bool ShadeDetectionEnabled
	{
		get
		{
			return _shadeDetectionEnabled;
		}
		set
		{
			if (_shadeDetectionEnabled != value)
			{
				_shadeDetectionEnabled = value;
				OnPropertyChanged("ShadeDetectionEnabled");
			}
		}
	}

	public virtual bool CalibrationNotificationEnabled
	{
		get
		{
			return _calibrationNotificationEnabled;
		}
		set
		{
			if (_calibrationNotificationEnabled != value)
			{
				_calibrationNotificationEnabled = value;
				OnPropertyChanged("CalibrationNotificationEnabled");
			}
		}
	}

	public virtual string NextCalibrationDate
	{
		get
		{
			return _nextCalibrationDate;
		}
		set
		{
			if (_nextCalibrationDate != value)
			{
				_nextCalibrationDate = value;
				OnPropertyChanged("NextCalibrationDate");
			}
		}
	}

	public virtual bool ShadeDetectionAvailable
	{
		get
		{
			return _shadeDetectionAvailable;
		}
		set
		{
			if (_shadeDetectionAvailable != value)
			{
				_shadeDetectionAvailable = value;
				OnPropertyChanged("ShadeDetectionAvailable");
			}
		}
	}

	public virtual string NewCustomSoundPath
	{
		get
		{
			return _newCustomSoundPath;
		}
		set
		{
			if (_newCustomSoundPath != value)
			{
				_newCustomSoundPath = value;
				OnPropertyChanged("NewCustomSoundPath");
			}
		}
	}

	public virtual string CustomSoundFilename
	{
		get
		{
			return _customSoundFilename;
		}
		set
		{
			if (_customSoundFilename != value)
			{
				_customSoundFilename = value;
				OnPropertyChanged("CustomSoundFilename");
			}
		}
	}

	public virtual string CustomSoundDirectory
	{
		get
		{
			return _customSoundDirectory;
		}
		set
		{
			if (_customSoundDirectory != value)
			{
				_customSoundDirectory = value;
				OnPropertyChanged("CustomSoundDirectory");
			}
		}
	}

	public virtual bool NewCustomSoundSpecified
	{
		get
		{
			return _newCustomSoundSpecified;
		}
		set
		{
			if (_newCustomSoundSpecified != value)
			{
				_newCustomSoundSpecified = value;
				OnPropertyChanged("NewCustomSoundSpecified");
			}
		}
	}

	public virtual bool IsCameraAutoStartAvailable
	{
		get
		{
			return _isCameraAutoStartAvailable;
		}
		set
		{
			if (_isCameraAutoStartAvailable != value)
			{
				_isCameraAutoStartAvailable = value;
				OnPropertyChanged("IsCameraAutoStartAvailable");
			}
		}
	}

	public virtual bool IsCameraAutoStartEnabled
	{
		get
		{
			return _isCameraAutoStartEnabled;
		}
		set
		{
			if (_isCameraAutoStartEnabled != value)
			{
				_isCameraAutoStartEnabled = value;
				OnPropertyChanged("IsCameraAutoStartEnabled");
			}
		}
	}

	protected override void OnUpdate(SiSConfigCCTCamInfo updateInfo)
	{
		if (updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
		{
			Description = updateInfo.m_sDescription;
		}
		// PlaySound is a plain bool with no "not sent" form, so a record left at defaults sets
		// PlaySound to false.
		PlaySound = updateInfo.m_bPlaySound;
		// VolumeLevel is passed to UpdateRangeInfo with the incoming range rather than being
		// reassigned through a setter.
		SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(VolumeLevel, updateInfo.m_VolumeLevel);
		// The sound ids are ints copied without a skip rule, so a record carrying 0 replaces an
		// earlier selection such as 3.
		PlaySoundId = updateInfo.m_iPlaySoundId;
		SelectedSoundId = updateInfo.m_iSelectedSoundId;
		// Lists are stored as received, so a null list in the record clears the current one.
		SoundList = updateInfo.m_SoundList;
		SelectedShadeGuideId = updateInfo.m_iSelectedShadeGuideId;
		ShadeGuideList = updateInfo.m_ShadeGuideList;
		// These two flags are overwritten on every update, unlike the nullable flags further down.
		ShadeDetectionEnabled = updateInfo.m_bShadeDetectionEnabled;
		CalibrationNotificationEnabled = updateInfo.m_bCalibrationNotificationEnabled;
		// The calibration date is kept as text; a null or IsIgnore-flagged string keeps the date
		// shown before.
		if (updateInfo.m_sNextCalibrationDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sNextCalibrationDate))
		{
			NextCalibrationDate = updateInfo.m_sNextCalibrationDate;
		}
		// For nullable flags, null means "not sent" and leaves the property unchanged, so only an
		// explicit true or false is applied. The custom-sound and auto-start flags below follow
		// the same rule.
		if (updateInfo.m_tsShadeDetectionAvailable.HasValue)
		{
			ShadeDetectionAvailable = updateInfo.m_tsShadeDetectionAvailable.Value;
		}
		// Each custom-sound string is checked on its own, so a record can change the directory
		// without touching the path, text or file name.
		if (updateInfo.m_sNewCustomSoundPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sNewCustomSoundPath))
		{
			NewCustomSoundPath = updateInfo.m_sNewCustomSoundPath;
		}
		if (updateInfo.m_sCustomSoundText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundText))
		{
			CustomSoundText = updateInfo.m_sCustomSoundText;
		}
		if (updateInfo.m_sCustomSoundFilename != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundFilename))
		{
			CustomSoundFilename = updateInfo.m_sCustomSoundFilename;
		}
		if (updateInfo.m_sCustomSoundDirectory != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCustomSoundDirectory))
		{
			CustomSoundDirectory = updateInfo.m_sCustomSoundDirectory;
		}
		if (updateInfo.m_tsNewCustomSoundSpecified.HasValue)
		{
			NewCustomSoundSpecified = updateInfo.m_tsNewCustomSoundSpecified.Value;
		}
		// Auto-start availability and enabled state are applied independently, so a record may set
		// one and leave the other null.
		if (updateInfo.m_tsIsCameraAutoStartAvailable.HasValue)
		{
			IsCameraAutoStartAvailable = updateInfo.m_tsIsCameraAutoStartAvailable.Value;
		}
		if (updateInfo.m_tsIsCameraAutoStartEnabled.HasValue)
		{
			IsCameraAutoStartEnabled = updateInfo.m_tsIsCameraAutoStartEnabled.Value;
		}
		// The base update runs only after every property above has been set.
		base.OnUpdate(updateInfo);
	}
}
