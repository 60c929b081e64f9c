/*
 * Exposes the compact form of a parameter configuration (task, parameter group, preset list and
 * several flags) as bindable properties refreshed from a SiSConfigParametersCompactInfo by
 * OnUpdate. Setters raise PropertyChanged only on an actual change. TaskID, ParameterGroup and
 * PresetList are copied on every update. Each nullable m_ts flag is applied only when it has a
 * value, so a partial update leaves the other flags untouched. The inherited OnUpdate runs after
 * these assignments.
 */
using System.Collections.Generic;

#region generated namespaces imports


#endregion

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Abstract; SiCConfigParametersCompactInfoViewModel derives from it and supplies the
    /// constructor that calls Initialize.
    /// </summary>
    public abstract class _SiCConfigParametersCompactInfoViewModel
        : SiCGeneratedDataViewModelsListBase< VelleVan.Consts.SiSConfigParametersCompactInfo>
    {
        public virtual VelleVan.Consts.SiEConfigParameterTask TaskID
        {
            get { return _taskID; }
            set {
                if (_taskID != value)
                {
                    _taskID = value;
                    OnPropertyChanged(nameof( TaskID));
                }
            }
        }
        private VelleVan.Consts.SiEConfigParameterTask _taskID;
        public virtual VelleVan.Consts.SiEParameterGroup ParameterGroup
        {
            get { return _parameterGroup; }
            set {
                if (_parameterGroup != value)
                {
                    _parameterGroup = value;
                    OnPropertyChanged(nameof( ParameterGroup));
                }
            }
        }
        private VelleVan.Consts.SiEParameterGroup _parameterGroup;
        public virtual bool UserCanCreatePreset
        {
            get { return _userCanCreatePreset; }
            set {
                if (_userCanCreatePreset != value)
                {
                    _userCanCreatePreset = value;
                    OnPropertyChanged(nameof( UserCanCreatePreset));
                }
            }
        }
        private bool _userCanCreatePreset;
        /// <summary>
        /// The setter compares references, so a new list instance notifies even with identical
        /// presets, while edits to the current instance raise nothing here.
        /// </summary>
        public virtual List< VelleVan.Consts.SiSParameterPresetCompactInfo> PresetList
        {
            get { return _presetList; }
            set {
                if (_presetList != value)
                {
                    _presetList = value;
                    OnPropertyChanged(nameof( PresetList));
                }
            }
        }
        private List< VelleVan.Consts.SiSParameterPresetCompactInfo> _presetList;
        public virtual bool IsInConfiguration
        {
            get { return _isInConfiguration; }
            set {
                if (_isInConfiguration != value)
                {
                    _isInConfiguration = value;
                    OnPropertyChanged(nameof( IsInConfiguration));
                }
            }
        }
        private bool _isInConfiguration;
        public virtual bool IsSplitted
        {
            get { return _isSplitted; }
            set {
                if (_isSplitted != value)
                {
                    _isSplitted = value;
                    OnPropertyChanged(nameof( IsSplitted));
                }
            }
        }
        private bool _isSplitted;
        public virtual bool HasExtendedLicense
        {
            get { return _hasExtendedLicense; }
            set {
                if (_hasExtendedLicense != value)
                {
                    _hasExtendedLicense = value;
                    OnPropertyChanged(nameof( HasExtendedLicense));
                }
            }
        }
        private bool _hasExtendedLicense;
        /// <summary>
        /// Copied only when m_tsShowApplyToAll has a value, independently of ApplyToAll, so the two
        /// can be refreshed in separate updates.
        /// </summary>
        public virtual bool ShowApplyToAll
        {
            get { return _showApplyToAll; }
            set {
                if (_showApplyToAll != value)
                {
                    _showApplyToAll = value;
                    OnPropertyChanged(nameof( ShowApplyToAll));
                }
            }
        }
        private bool _showApplyToAll;
        public virtual bool ApplyToAll
        {
            get { return _applyToAll; }
            set {
                if (_applyToAll != value)
                {
                    _applyToAll = value;
                    OnPropertyChanged(nameof( ApplyToAll));
                }
            }
        }
        private bool _applyToAll;
        
      #region Additional class initialization
        /// <summary>
        /// Empty hook; SiCConfigParametersCompactInfoViewModel calls it at the end of its
        /// constructor, so an override runs once for each instance, after the base constructor.
        /// </summary>
        protected virtual void Initialize()
        {
        }
      #endregion
        /// <summary>
        /// Assigns through the setters in sequence, so each changed property raises its own
        /// notification as soon as it is set.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigParametersCompactInfo updateInfo)
        {
            TaskID = updateInfo.m_eTaskID;
            ParameterGroup = updateInfo.m_eParameterGroup;
            // With m_tsUserCanCreatePreset null and UserCanCreatePreset currently true, the flag
            // stays true and no notification fires.
            if (updateInfo.m_tsUserCanCreatePreset != null)
            {
                UserCanCreatePreset = updateInfo.m_tsUserCanCreatePreset.Value;
            }
            // Assigned unconditionally, null included, so an update without a preset list clears
            // PresetList.
            PresetList = updateInfo.m_PresetList;
            if (updateInfo.m_tsIsInConfiguration != null)
            {
                IsInConfiguration = updateInfo.m_tsIsInConfiguration.Value;
            }
            if (updateInfo.m_tsIsSplitted != null)
            {
                IsSplitted = updateInfo.m_tsIsSplitted.Value;
            }
            if (updateInfo.m_tsHasExtendedLicense != null)
            {
                HasExtendedLicense = updateInfo.m_tsHasExtendedLicense.Value;
            }
            if (updateInfo.m_tsShowApplyToAll != null)
            {
                ShowApplyToAll = updateInfo.m_tsShowApplyToAll.Value;
            }
            // ApplyToAll follows the same rule: only a non-null m_tsApplyToAll changes it, so a
            // value set directly through the public setter survives updates that leave it null.
            if (updateInfo.m_tsApplyToAll != null)
            {
                ApplyToAll = updateInfo.m_tsApplyToAll.Value;
            }
            // Runs after all assignments, so base handling happens once this class's properties
            // are refreshed.
            base.OnUpdate(updateInfo);
        }
    }
}
