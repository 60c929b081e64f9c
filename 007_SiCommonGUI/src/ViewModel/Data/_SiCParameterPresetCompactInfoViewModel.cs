/*
 * Holds a parameter preset's identity, names, group, flags and compact value list as bindable
 * properties, refreshed from an SiSParameterPresetCompactInfo snapshot. OnUpdate is the single
 * path in: it copies each snapshot field into the matching property setter. Every setter raises
 * OnPropertyChanged with its own name only when the stored value differs. Strings and nullable
 * flags in the snapshot are optional, so a partial snapshot changes only the fields it carries,
 * while the group and the parameter list are always overwritten. The base OnUpdate runs last,
 * after all properties hold the new values.
 */
using System.Collections.Generic;
using System.Timers;

using VelleVan.Consts;
using SiCommonGUI.Base;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Subclasses build on these properties, and the setters are virtual, so an override can
    /// intercept any single field.
    /// </summary>
    public abstract class _SiCParameterPresetCompactInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSParameterPresetCompactInfo>
    {
        private SiEParameterGroup _parameterGroup;
        private string _presetID;
        private string _presetName;
        private string _originalPresetName;
        private string _presetGroupID;
        private bool _isDefault;
        private bool _isFactorySetting;
        private bool _isReadOnly;
        private bool _isCaseData;
        /// <summary>
        /// Holds whatever list instance the last update carried, since assignment copies only the
        /// reference. Later changes made to that list object therefore show through ParameterList
        /// without any notification.
        /// </summary>
        private List<SiSParameterValueCompactInfo> _parameterList;
        private bool _canBeRenamed;
        private bool _canBeDeleted;

        public virtual SiEParameterGroup ParameterGroup
        {
            get { return _parameterGroup; }
            set
            {
                if (_parameterGroup != value)
                {
                    _parameterGroup = value;
                    OnPropertyChanged("ParameterGroup");
                }
            }
        }

        public virtual string PresetID
        {
            get { return _presetID; }
            set
            {
                if (_presetID != value)
                {
                    _presetID = value;
                    OnPropertyChanged("PresetID");
                }
            }
        }

        public virtual string PresetName
        {
            get { return _presetName; }
            set
            {
                if (_presetName != value)
                {
                    _presetName = value;
                    OnPropertyChanged("PresetName");
                }
            }
        }

        public virtual string OriginalPresetName
        {
            get { return _originalPresetName; }
            set
            {
                if (_originalPresetName != value)
                {
                    _originalPresetName = value;
                    OnPropertyChanged("OriginalPresetName");
                }
            }
        }

        public virtual string PresetGroupID
        {
            get { return _presetGroupID; }
            set
            {
                if (_presetGroupID != value)
                {
                    _presetGroupID = value;
                    OnPropertyChanged("PresetGroupID");
                }
            }
        }

        public virtual bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                if (_isDefault != value)
                {
                    _isDefault = value;
                    OnPropertyChanged("IsDefault");
                }
            }
        }

        public virtual bool IsFactorySetting
        {
            get { return _isFactorySetting; }
            set
            {
                if (_isFactorySetting != value)
                {
                    _isFactorySetting = value;
                    OnPropertyChanged("IsFactorySetting");
                }
            }
        }

        public virtual bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        public virtual bool IsCaseData
        {
            get { return _isCaseData; }
            set
            {
                if (_isCaseData != value)
                {
                    _isCaseData = value;
                    OnPropertyChanged("IsCaseData");
                }
            }
        }

        public virtual List<SiSParameterValueCompactInfo> ParameterList
        {
            get { return _parameterList; }
            set
            {
                // List<T> has no equality operator, so this is a reference check. A new list with
                // identical items still notifies, while the same instance mutated in place does
                // not.
                if (_parameterList != value)
                {
                    _parameterList = value;
                    OnPropertyChanged("ParameterList");
                }
            }
        }

        public virtual bool CanBeRenamed
        {
            get { return _canBeRenamed; }
            set
            {
                if (_canBeRenamed != value)
                {
                    _canBeRenamed = value;
                    OnPropertyChanged("CanBeRenamed");
                }
            }
        }

        public virtual bool CanBeDeleted
        {
            get { return _canBeDeleted; }
            set
            {
                if (_canBeDeleted != value)
                {
                    _canBeDeleted = value;
                    OnPropertyChanged("CanBeDeleted");
                }
            }
        }

        /// <summary>
        /// Empty hook with no work of its own here; a subclass can override it.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        protected override void OnUpdate(SiSParameterPresetCompactInfo updateInfo)
        {
            // Copied with no guard, since an enum value has no null or ignore form. An unchanged
            // group raises no notification because the setter compares first.
            ParameterGroup = updateInfo.m_eParameterGroup;
            // Each string is taken only when it is non-null and not flagged by
            // SiSStringTemplates.IsIgnore. For example, if PresetName is "Alpha" and the snapshot
            // carries null, "Alpha" stays, while "Beta" replaces it and notifies once.
            if ((updateInfo.m_sPresetID != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sPresetID)))
            {
                PresetID = updateInfo.m_sPresetID;
            }
            if ((updateInfo.m_sPresetName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sPresetName)))
            {
                PresetName = updateInfo.m_sPresetName;
            }
            if ((updateInfo.m_sOriginalPresetName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sOriginalPresetName)))
            {
                OriginalPresetName = updateInfo.m_sOriginalPresetName;
            }
            if ((updateInfo.m_sPresetGroupID != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sPresetGroupID)))
            {
                PresetGroupID = updateInfo.m_sPresetGroupID;
            }
            // The flags are nullable in the snapshot: null keeps the current flag, and a value is
            // applied through the setter, so setting true over true stays silent.
            if (updateInfo.m_tsIsDefault != null)
            {
                IsDefault = updateInfo.m_tsIsDefault.Value;
            }
            if (updateInfo.m_tsIsFactorySetting != null)
            {
                IsFactorySetting = updateInfo.m_tsIsFactorySetting.Value;
            }
            if (updateInfo.m_tsIsReadOnly != null)
            {
                IsReadOnly = updateInfo.m_tsIsReadOnly.Value;
            }
            if (updateInfo.m_tsIsCaseData != null)
            {
                IsCaseData = updateInfo.m_tsIsCaseData.Value;
            }
            // Unlike the strings, the list is assigned without a null check, so a snapshot with no
            // list sets ParameterList to null.
            ParameterList = updateInfo.m_ParameterList;
            if (updateInfo.m_tsCanBeRenamed != null)
            {
                CanBeRenamed = updateInfo.m_tsCanBeRenamed.Value;
            }
            if (updateInfo.m_tsCanBeDeleted != null)
            {
                CanBeDeleted = updateInfo.m_tsCanBeDeleted.Value;
            }
            // Called after every property is set, so whatever the base class does with the update
            // sees this object's new state.
            base.OnUpdate(updateInfo);
        }
    }
}
