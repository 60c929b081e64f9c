/*
 * Wraps an enum value in a view model that shows a translated text for it, with subclasses for
 * restoration types, design modes and combined type/design-mode values. The base class builds
 * Description by passing DescriptionResourceFormat and Value to
 * SiCSidePanelHelper.GetApplicationStringResource. The subclasses that override Description ignore
 * that format. Instead they build the text from the value, or from extra state set through
 * SetSelectedRestorationType. That setter raises PropertyChanged so bound views read the text
 * again.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Value has a private setter, so it is fixed by the constructor. Only
    /// DescriptionResourceFormat can change afterwards.
    /// </summary>
    public class SiCEnumViewModel<TEnum> : SiCViewModelBase where TEnum : struct
    {
        private TEnum _enumValue;
        private string _descriptionResourceFormat;

        public TEnum Value
        {
            get { return _enumValue; }
            private set
            {
                SetField(ref _enumValue, value);
            }
        }

        public string DescriptionResourceFormat
        {
            get { return _descriptionResourceFormat; }
            // Description is derived from this format, so its change is raised here as well.
            // Without it, bindings to Description would keep showing the old text.
            set
            {
                SetField(ref _descriptionResourceFormat, value);
                OnPropertyChanged(nameof(Description));
            }
        }

        public virtual string Description
        {
            get
            {
                // The placeholder "[...]" is returned when the format is null or lacks "{0}". For
                // example, a format of "IDS_CD" gives "[...]", while the default "IDS_{0}" is
                // passed to the helper together with Value.
                return (DescriptionResourceFormat == null || !DescriptionResourceFormat.Contains("{0}"))
                    ? @"[...]"
                    : SiCSidePanelHelper.GetApplicationStringResource(DescriptionResourceFormat, Value, null, false);
            }
        }

        public string AutomationId
        {
            // Uses the enum's ToString. For a value that is not a named member, this gives its
            // number as text.
            get { return Value.ToString(); }
        }

        public bool IsEnabled
        {
            // Fixed at true; nothing in this class disables an entry.
            get { return true; }
        }

        /// <summary>
        /// Value is assigned before the format. The Description notification raised by the format
        /// setter therefore already sees the final value.
        /// </summary>
        public SiCEnumViewModel(TEnum enumValue, string descriptionResourceFormat = "IDS_{0}")
        {
            Value = enumValue;
            DescriptionResourceFormat = descriptionResourceFormat;
        }
    }

    /// <summary>
    /// Keeps the base behaviour, so Description comes from the default "IDS_{0}" format.
    /// </summary>
    public class SiCRestorationTypeViewModel : SiCEnumViewModel<EInterfaceRestorationType>
    {
        public SiCRestorationTypeViewModel(EInterfaceRestorationType restorationType) : base(restorationType) { }
    }

    public class SiCDesignModeViewModel : SiCEnumViewModel<EInterfaceRestorationDesignMode>
    {
        private EInterfaceRestorationType _selectedRestorationType = (EInterfaceRestorationType) (-1);

        /// <summary>
        /// Delegates the text to SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription.
        /// It passes the design mode together with the last restoration type given to
        /// SetSelectedRestorationType.
        /// </summary>
        public override string Description
        {
            get
            {
                return SiCommonGUI.ViewModel.SidePanel.Adapters.SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(Value, this._selectedRestorationType);
            }
        }
    

        public SiCDesignModeViewModel(EInterfaceRestorationDesignMode designMode) : base(designMode) { }

        /// <summary>
        /// Call this whenever the chosen restoration type changes. The notification makes bound
        /// views fetch a Description that reflects the new type.
        /// </summary>
        public void SetSelectedRestorationType(EInterfaceRestorationType selectedRestorationType)
        {
            _selectedRestorationType = selectedRestorationType;
            OnPropertyChanged(nameof(Description));
        }
    }

    public class SiCCombinedRestorationTypeDesignModeViewModel : SiCEnumViewModel<SiERestorationTypeDesignModeCombination>
    { 
        SiERestorationTypeDesignModeCombination _selectedType = (SiERestorationTypeDesignModeCombination) (-1);

        /// <summary>
        /// Does not use DescriptionResourceFormat; the text comes only from the combination value.
        /// </summary>
        public override string Description
        {
            get
            {
                return GetDescriptionFromCombination(Value);
            }
        }

        public string RestorationTypeDescription
        {
            get
            {
                return GetRestorationDescriptionFromCombination(Value);
            }
        }

        public bool IsScrewRetainedCrown
        {
            get
            {
                return isScrewRetainedCrown(Value);
            }
        }

        public SiCCombinedRestorationTypeDesignModeViewModel(SiERestorationTypeDesignModeCombination designMode) : base(designMode) { }

        /// <summary>
        /// Raises change notifications for both Description and RestorationTypeDescription.
        /// </summary>
        public void SetSelectedRestorationType(SiERestorationTypeDesignModeCombination selectedType)
        {
            _selectedType = selectedType;
            OnPropertyChanged(nameof(Description));
            OnPropertyChanged(nameof(RestorationTypeDescription));
        }

        /// <summary>
        /// Several combinations share one translation key. For example, Copy_DetailsTooth and
        /// ScrewRetained_Crown_Copy_DefinedDentition both use "IDS_CD_Copy", and
        /// Mirror_StandardDentition uses "IDS_CD_Copy_and_Mirror". Any member not listed falls to
        /// default and uses "IDS_" followed by the member name.
        /// </summary>
        string GetDescriptionFromCombination(SiERestorationTypeDesignModeCombination mode)
        {
            string descriptionName;
            switch (mode)
            {
                case SiERestorationTypeDesignModeCombination.Anatomic_DefinedDentition:
                case SiERestorationTypeDesignModeCombination.Anatomic_StandardDentition:
                case SiERestorationTypeDesignModeCombination.Anatomic_DetailsTooth:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_DefinedDentition:
                    descriptionName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CD_Anatomic", "");
                    break;

                case SiERestorationTypeDesignModeCombination.Copy_DefinedDentition:
                case SiERestorationTypeDesignModeCombination.Copy_StandardDentition:
                case SiERestorationTypeDesignModeCombination.Copy_DetailsTooth:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Copy_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Copy_DefinedDentition:
                    descriptionName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CD_Copy", "");
                    break;

                case SiERestorationTypeDesignModeCombination.Mirror_DefinedDentition:
                case SiERestorationTypeDesignModeCombination.Mirror_StandardDentition:
                case SiERestorationTypeDesignModeCombination.Mirror_DetailsTooth:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Mirror_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Mirror_DefinedDentition:
                    descriptionName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror", "");
                    break;

                case SiERestorationTypeDesignModeCombination.OneToOneCopy_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_OneToOneCopy_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_OneToOneMirroredCopy_StandardDentition:
                case SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_OneToOneCopy_DefinedDentition:
                case SiERestorationTypeDesignModeCombination.OneToOneCopy_DefinedDentition:
                    descriptionName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CD_OneToOneCopy", "");
                    break;

                default:
                    descriptionName = FenraNo.Manager.SiCLanguageManager.TranslateString(string.Format("IDS_{0}", mode), "");
                    break;
            }
            
            return descriptionName;
        }


        /// <summary>
        /// Always uses the per-member key without grouping. For example, Anatomic_DetailsTooth
        /// looks up "IDS_Anatomic_DetailsTooth", whereas Description maps it to "IDS_CD_Anatomic".
        /// </summary>
        string GetRestorationDescriptionFromCombination(SiERestorationTypeDesignModeCombination mode)
        {
            return FenraNo.Manager.SiCLanguageManager.TranslateString(string.Format("IDS_{0}", mode), "");
        }

        /// <summary>
        /// True only for the six ScrewRetained_Crown copy, mirror and one-to-one-copy combinations
        /// compared below. ScrewRetained_Crown_StandardDentition, for example, gives false.
        /// </summary>
        bool isScrewRetainedCrown(SiERestorationTypeDesignModeCombination mode)
        {
            return mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Copy_DefinedDentition ||
                mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Copy_StandardDentition ||
                mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Mirror_DefinedDentition ||
                mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_Mirror_StandardDentition ||
                mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_OneToOneCopy_DefinedDentition ||
                mode == SiERestorationTypeDesignModeCombination.ScrewRetained_Crown_OneToOneCopy_StandardDentition;
        }
    }
}
