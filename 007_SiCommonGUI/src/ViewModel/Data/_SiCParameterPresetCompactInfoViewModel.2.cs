/*
 * Holds a parameter preset's compact description as bindable properties and refreshes them from an
 * SiSParameterPresetCompactInfo update. Each property setter stores a new value and raises
 * OnPropertyChanged with the property's name only when the value differs, so repeated identical
 * updates stay silent. OnUpdate copies fields across selectively. A string that is null or flagged
 * by SiSStringTemplates.IsIgnore leaves its property untouched, and so does a nullable flag
 * without a value. The base OnUpdate runs last.
 */
using System.Collections.Generic;

using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
public abstract class _SiCParameterPresetCompactInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSParameterPresetCompactInfo>
{
#region public - [Self] properties

	#region property PresetID
	private string _presetID;

    public virtual string PresetID
	{
		get
		{
			return _presetID;
		}
		set
		{
			// Strings compare by content here, so assigning an equal string from a new update
			// raises no notification.
			if (_presetID != value)
			{
				_presetID = value;

				OnPropertyChanged("PresetID");
			}
		}
	}
	#endregion // property PresetID
	#region property PresetName
	private string _presetName;

    public virtual string PresetName
	{
		get
		{
			return _presetName;
		}
		set
		{
			if (_presetName != value)
			{
				_presetName = value;

				OnPropertyChanged("PresetName");
			}
		}
	}
	#endregion // property PresetName
	#region property OriginalPresetName
	private string _originalPresetName;

    public virtual string OriginalPresetName
	{
		get
		{
			return _originalPresetName;
		}
		set
		{
			if (_originalPresetName != value)
			{
				_originalPresetName = value;

				OnPropertyChanged("OriginalPresetName");
			}
		}
	}
	#endregion // property OriginalPresetName
	#region property PresetGroupID
	private string _presetGroupID;

    public virtual string PresetGroupID
	{
		get
		{
			return _presetGroupID;
		}
		set
		{
			if (_presetGroupID != value)
			{
				_presetGroupID = value;

				OnPropertyChanged("PresetGroupID");
			}
		}
	}
	#endregion // property PresetGroupID
	#region property IsDefault
	private bool _isDefault;

    public virtual bool IsDefault
	{
		get
		{
			return _isDefault;
		}
		set
		{
			if (_isDefault != value)
			{
				_isDefault = value;

				OnPropertyChanged("IsDefault");
			}
		}
	}
	#endregion // property IsDefault
	#region property IsFactorySetting
	private bool _isFactorySetting;

    public virtual bool IsFactorySetting
	{
		get
		{
			return _isFactorySetting;
		}
		set
		{
			if (_isFactorySetting != value)
			{
				_isFactorySetting = value;

				OnPropertyChanged("IsFactorySetting");
			}
		}
	}
	#endregion // property IsFactorySetting
	#region property IsReadOnly
	private bool _isReadOnly;

    public virtual bool IsReadOnly
	{
		get
		{
			return _isReadOnly;
		}
		set
		{
			if (_isReadOnly != value)
			{
				_isReadOnly = value;

				OnPropertyChanged("IsReadOnly");
			}
		}
	}
	#endregion // property IsReadOnly
	#region property IsCaseData
	private bool _isCaseData;

    public virtual bool IsCaseData
	{
		get
		{
			return _isCaseData;
		}
		set
		{
			if (_isCaseData != value)
			{
				_isCaseData = value;

				OnPropertyChanged("IsCaseData");
			}
		}
	}
	#endregion // property IsCaseData
	#region property ParameterList
	private List<SiSParameterValueCompactInfo> _parameterList;

    public virtual List<SiSParameterValueCompactInfo> ParameterList
	{
		get
		{
			return _parameterList;
		}
		set
		{
			// List equality here is by reference: replacing the list with another instance
			// notifies even when the contents match, while changing items inside the same list
			// raises nothing.
			if (_parameterList != value)
			{
				_parameterList = value;

				OnPropertyChanged("ParameterList");
			}
		}
	}
	#endregion // property ParameterList
	#region property CanBeRenamed
	private bool _canBeRenamed;

    public virtual bool CanBeRenamed
	{
		get
		{
			return _canBeRenamed;
		}
		set
		{
			if (_canBeRenamed != value)
			{
				_canBeRenamed = value;

				OnPropertyChanged("CanBeRenamed");
			}
		}
	}
	#endregion // property CanBeRenamed
	#region property CanBeDeleted
	private bool _canBeDeleted;

    public virtual bool CanBeDeleted
	{
		get
		{
			return _canBeDeleted;
		}
		set
		{
			if (_canBeDeleted != value)
			{
				_canBeDeleted = value;

				OnPropertyChanged("CanBeDeleted");
			}
		}
	}
	#endregion // property CanBeDeleted
#endregion // Self

#region Installation methods

	/// <summary>
	/// Empty virtual setup hook; derived classes may override it to prepare their state during
	/// construction.
	/// </summary>
	protected virtual void Initialize()
	{
	}

	/// <summary>
	/// Merges a partial update: each guarded field is copied only when the update carries a real
	/// value, so a sender can fill in just the fields that changed.
	/// </summary>
	protected override void OnUpdate(SiSParameterPresetCompactInfo updateInfo)
	{
		// A null or ignore-marked string means the current value is kept. For example, an update
		// with a null preset name and m_tsIsDefault set to true leaves PresetName as it is and
		// sets IsDefault, notifying only if IsDefault was false.
		if (updateInfo.m_sPresetID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPresetID))
		{
			this.PresetID = updateInfo.m_sPresetID;
		}
		if (updateInfo.m_sPresetName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPresetName))
		{
			this.PresetName = updateInfo.m_sPresetName;
		}
		if (updateInfo.m_sOriginalPresetName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sOriginalPresetName))
		{
			this.OriginalPresetName = updateInfo.m_sOriginalPresetName;
		}
		if (updateInfo.m_sPresetGroupID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPresetGroupID))
		{
			this.PresetGroupID = updateInfo.m_sPresetGroupID;
		}
		// Nullable flags follow the same rule: with no value, the flag keeps its current setting.
		if (updateInfo.m_tsIsDefault.HasValue)
	    {
		    this.IsDefault = updateInfo.m_tsIsDefault.Value;
        }
		if (updateInfo.m_tsIsFactorySetting.HasValue)
	    {
		    this.IsFactorySetting = updateInfo.m_tsIsFactorySetting.Value;
        }
		if (updateInfo.m_tsIsReadOnly.HasValue)
	    {
		    this.IsReadOnly = updateInfo.m_tsIsReadOnly.Value;
        }
		if (updateInfo.m_tsIsCaseData.HasValue)
	    {
		    this.IsCaseData = updateInfo.m_tsIsCaseData.Value;
        }
		// Unlike the other fields, the list is always assigned, so an update with a null list
		// clears ParameterList and raises a change if a list was held.
		this.ParameterList = updateInfo.m_ParameterList;
		if (updateInfo.m_tsCanBeRenamed.HasValue)
	    {
		    this.CanBeRenamed = updateInfo.m_tsCanBeRenamed.Value;
        }
		if (updateInfo.m_tsCanBeDeleted.HasValue)
	    {
		    this.CanBeDeleted = updateInfo.m_tsCanBeDeleted.Value;
        }
		// Runs after every property is set, so base processing sees the updated values.
		base.OnUpdate(updateInfo);
	}	

#endregion // Installation methods
}

}
