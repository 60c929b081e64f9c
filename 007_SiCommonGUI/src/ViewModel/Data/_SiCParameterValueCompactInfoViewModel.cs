/*
 * Holds one configuration parameter's identity, unit, current range value, factory-settings value
 * and state flags as bindable properties, refreshed from an SiSParameterValueCompactInfo snapshot.
 * OnUpdate copies the ID, unit and factory value unconditionally and applies each nullable flag
 * only when the snapshot carries it. It hands the range value to
 * SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo instead of assigning a new one. Each
 * setter raises OnPropertyChanged with its own name only when the new value differs from the
 * stored one, and the base OnUpdate runs after all fields are applied.
 */
using System.Timers;

using VelleVan.Consts;
using SiCommonGUI.Base;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract partial class _SiCParameterValueCompactInfoViewModel : SiCGeneratedDataViewModelsBase<SiSParameterValueCompactInfo>
    {
        private SiEConfigParameters _parameterID;
        private SiEParameterUnit _coreUnit;
        /// <summary>
        /// Starts with an instance, so UpdateRangeInfo has a target from the first update on.
        /// </summary>
        private SiSRangeInfo _value = new SiSRangeInfo();
        /// <summary>
        /// The setter compares with !=, so a NaN value counts as changed on every update and raises
        /// "FactorySettingsValue" each time, while an equal ordinary double stays silent.
        /// </summary>
        private double _factorySettingsValue;
        private bool _isDependant;
        private bool _isLocked;
        private bool _isCurrent;
        private bool _isReadOnly;
        private bool _factorySettingsIsLocked;
        private bool _factorySettingsIsReadOnly;
        private bool _factorySettingsIsVisible;

        public virtual SiEConfigParameters ParameterID
        {
            get { return _parameterID; }
            set
            {
                if (_parameterID != value)
                {
                    _parameterID = value;
                    OnPropertyChanged("ParameterID");
                }
            }
        }

        public virtual SiEParameterUnit CoreUnit
        {
            get { return _coreUnit; }
            set
            {
                if (_coreUnit != value)
                {
                    _coreUnit = value;
                    OnPropertyChanged("CoreUnit");
                }
            }
        }

        public virtual SiSRangeInfo Value
        {
            get { return _value; }
            set
            {
                // Runs only when Value is assigned directly. OnUpdate never calls this setter, so
                // whether an update produces a "Value" notification depends on what
                // UpdateRangeInfo does.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public virtual double FactorySettingsValue
        {
            get { return _factorySettingsValue; }
            set
            {
                if (_factorySettingsValue != value)
                {
                    _factorySettingsValue = value;
                    OnPropertyChanged("FactorySettingsValue");
                }
            }
        }

        public virtual bool IsDependant
        {
            get { return _isDependant; }
            set
            {
                if (_isDependant != value)
                {
                    _isDependant = value;
                    OnPropertyChanged("IsDependant");
                }
            }
        }

        public virtual bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                if (_isLocked != value)
                {
                    _isLocked = value;
                    OnPropertyChanged("IsLocked");
                }
            }
        }

        public virtual bool IsCurrent
        {
            get { return _isCurrent; }
            set
            {
                if (_isCurrent != value)
                {
                    _isCurrent = value;
                    OnPropertyChanged("IsCurrent");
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

        public virtual bool FactorySettingsIsLocked
        {
            get { return _factorySettingsIsLocked; }
            set
            {
                if (_factorySettingsIsLocked != value)
                {
                    _factorySettingsIsLocked = value;
                    OnPropertyChanged("FactorySettingsIsLocked");
                }
            }
        }

        public virtual bool FactorySettingsIsReadOnly
        {
            get { return _factorySettingsIsReadOnly; }
            set
            {
                if (_factorySettingsIsReadOnly != value)
                {
                    _factorySettingsIsReadOnly = value;
                    OnPropertyChanged("FactorySettingsIsReadOnly");
                }
            }
        }

        public virtual bool FactorySettingsIsVisible
        {
            get { return _factorySettingsIsVisible; }
            set
            {
                if (_factorySettingsIsVisible != value)
                {
                    _factorySettingsIsVisible = value;
                    OnPropertyChanged("FactorySettingsIsVisible");
                }
            }
        }

        /// <summary>
        /// Empty hook with no work of its own here; a subclass can override it.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        protected override void OnUpdate(SiSParameterValueCompactInfo updateInfo)
        {
            // Enum fields have no null form, so they are always copied, and the setter still
            // suppresses notification when the value is the same.
            ParameterID = updateInfo.m_eParameterID;
            CoreUnit = updateInfo.m_eCoreUnit;
            // The current Value is passed in rather than a new one assigned, so _value itself is
            // not reassigned by an update.
            SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(Value, updateInfo.m_Value);
            FactorySettingsValue = updateInfo.m_dFactorySettingsValue;
            // Each flag is nullable in the snapshot: null keeps the current flag, and a value is
            // applied through the setter. For example, IsLocked stays true when m_tsIsLocked is
            // null.
            if (updateInfo.m_tsIsDependant != null)
            {
                IsDependant = updateInfo.m_tsIsDependant.Value;
            }
            if (updateInfo.m_tsIsLocked != null)
            {
                IsLocked = updateInfo.m_tsIsLocked.Value;
            }
            if (updateInfo.m_tsIsCurrent != null)
            {
                IsCurrent = updateInfo.m_tsIsCurrent.Value;
            }
            if (updateInfo.m_tsIsReadOnly != null)
            {
                IsReadOnly = updateInfo.m_tsIsReadOnly.Value;
            }
            // The factory-settings flags follow the same rule independently of the current-state
            // flags above, so an update can change one group and leave the other untouched.
            if (updateInfo.m_tsFactorySettingsIsLocked != null)
            {
                FactorySettingsIsLocked = updateInfo.m_tsFactorySettingsIsLocked.Value;
            }
            if (updateInfo.m_tsFactorySettingsIsReadOnly != null)
            {
                FactorySettingsIsReadOnly = updateInfo.m_tsFactorySettingsIsReadOnly.Value;
            }
            if (updateInfo.m_tsFactorySettingsIsVisible != null)
            {
                FactorySettingsIsVisible = updateInfo.m_tsFactorySettingsIsVisible.Value;
            }
            // Runs last, so the base class handles the update only after every field here holds
            // the new values.
            base.OnUpdate(updateInfo);
        }
    }
}
