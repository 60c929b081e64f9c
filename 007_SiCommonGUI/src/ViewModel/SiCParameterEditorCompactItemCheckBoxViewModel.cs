/*
 * View model for one boolean parameter shown as a check box in the compact parameter editor. It
 * keeps the edited IsChecked state with the lock, read-only and visibility flags and compares them
 * with OriginalValue to set IsValueChanged. ConfirmChange writes these values back, and ResetValue
 * or ResetToFactoryValue restores them. A user edit sends a dependency check through the shared
 * SiCCompactParametersManager unless that manager is resetting. Results come back through
 * UpdateCurrentValue and are applied under IsUpdatingDependency so they send no message of their
 * own, and a DispatcherTimer keeps IsValueOutOfRange set for three seconds afterwards.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;

namespace SiCommonGUI.ViewModel
{
    public partial class SiCParameterEditorCompactItemCheckBoxViewModel : SiCParameterEditorCompactItemViewModel
    {

        #region DependencyProperties

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert ob der CheckBox gecheckt wird")]
        public bool IsChecked
        {
            get { return (bool)base.GetValue(IsCheckedProperty); }
            set { base.SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Registered with a default of false; every change is passed to IsCheckedPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(SiCParameterEditorCompactItemCheckBoxViewModel), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsCheckedPropertyChanged)));

        /// <summary>
        /// Highlights a value that a dependency check changed, until the timer clears it.
        /// </summary>
        public bool IsValueOutOfRange
        {
            get { return (bool)base.GetValue(IsValueOutOfRangeProperty); }
            set { base.SetValue(IsValueOutOfRangeProperty, value); }
        }

        public static readonly DependencyProperty IsValueOutOfRangeProperty =
            DependencyProperty.Register("IsValueOutOfRange", typeof(bool), typeof(SiCParameterEditorCompactItemCheckBoxViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        /// <summary>
        /// True only while UpdateDependencyParameters applies values. OnValueChanged reads it so
        /// that a value pushed in by a dependency result does not start a new dependency check.
        /// </summary>
        public bool IsUpdatingDependency { get; set; }

        public void SendDependencyMessage()
        {
            SiCCompactParametersManager.Instance.SendDependencyCheckMessage(this);
        }

        /// <summary>
        /// How long the highlight from a dependency change stays visible.
        /// </summary>
        private readonly TimeSpan _hasBeenIndirectlyModifiedTimerThreshold = new TimeSpan(0, 0, 3);
        /// <summary>
        /// Besides timing the highlight, the timer's Tag holds the pending dependency update until
        /// UpdateDependencyParameters applies and clears it.
        /// </summary>
        private DispatcherTimer _hasBeenIndirectlyModifiedTimer = new DispatcherTimer();

        #region Constructor

        public SiCParameterEditorCompactItemCheckBoxViewModel(SiSParameterValueCompactInfo originalValue, SiEParameterGroup parameterGroup) : base(originalValue)
        {
            _hasBeenIndirectlyModifiedTimer.Tick += IndirectlyModifiedTimer_Elapsed;
            _hasBeenIndirectlyModifiedTimer.Interval = _hasBeenIndirectlyModifiedTimerThreshold;
        }

        #endregion

        #region Base_Logic

        public override void ResetValue()
        {
            // A running highlight is cancelled, and its pending Tag dropped, so a reset leaves no
            // highlight and no queued dependency update.
            if (_hasBeenIndirectlyModifiedTimer.IsEnabled)
            {
                _hasBeenIndirectlyModifiedTimer.Tag = null;
                _hasBeenIndirectlyModifiedTimer.Stop();
                IsValueOutOfRange = false;
            }
            IsChecked = GetBoolFromRange(OriginalValue.m_Value);

            // Only flags the original actually carries are restored; a null flag leaves the
            // current property as it is.
            if (OriginalValue.m_tsIsLocked.HasValue)
            {
                IsLocked = OriginalValue.m_tsIsLocked.Value;
            }
            if (OriginalValue.m_tsIsReadOnly.HasValue)
            {
                IsReadOnly = OriginalValue.m_tsIsReadOnly.Value;
            }

            if (OriginalValue.isVisible.HasValue)
            {
                IsVisible = OriginalValue.isVisible.Value;
            }

            //verhindert das MessageSend und IsValueChanged hier nicht gesetzt wird
            if (!SiCCompactParametersManager.Instance.IsResetting)
            {
                SendDependencyMessage();
            }
            else
            {
                IsValueOutOfRange = false;
            }
            // Cleared last, after the dependency message, so the reset item ends up marked
            // unchanged.
            IsValueChanged = false;
        }

        public override SiSParameterValueCompactInfo ConfirmChange()
        {
            if (_hasBeenIndirectlyModifiedTimer.IsEnabled)
            {
                _hasBeenIndirectlyModifiedTimer.Stop();
                IsValueOutOfRange = false;
            }

            // Checked is stored as 1 and unchecked as 0, which matches ResetToFactoryValue, where
            // only 1 counts as checked.
            OriginalValue.m_Value.m_dValue = IsChecked ? 1 : 0;

            // Flags are written back only where the original already had a value, so a null flag
            // stays null.
            if (OriginalValue.m_tsIsLocked.HasValue)
            {
                OriginalValue.m_tsIsLocked = IsLocked;
            }
            if (OriginalValue.m_tsIsReadOnly.HasValue)
            {
                OriginalValue.m_tsIsReadOnly = IsReadOnly;
            }
            if (OriginalValue.isVisible.HasValue)
            {
                OriginalValue.isVisible = IsVisible;
            }


            // The caller gets the result of SiCDeepCopyHelper.DeepCopy rather than OriginalValue
            // itself. UpdateIsValueChanged then compares the current state with the values just
            // written back.
            SiSParameterValueCompactInfo retVal = SiCDeepCopyHelper.DeepCopy(OriginalValue);
            UpdateIsValueChanged();
            return retVal;
        }

        public override void ResetToFactoryValue()
        {
            // Only exactly 1 gives checked; 0 or any other number such as 2 gives unchecked.
            // Unlike ResetValue, this sends no dependency message and does not touch
            // IsValueChanged.
            IsChecked = (FactorySettingsValue == 1) ? true : false;

            if (OriginalValue.m_tsFactorySettingsIsLocked.HasValue)
            {
                IsLocked = OriginalValue.m_tsFactorySettingsIsLocked.Value;
            }

            if (OriginalValue.m_tsFactorySettingsIsReadOnly.HasValue)
            {
                IsReadOnly = OriginalValue.m_tsFactorySettingsIsReadOnly.Value;
            }

            if (OriginalValue.m_tsFactorySettingsIsVisible.HasValue)
            {
                IsVisible = OriginalValue.m_tsFactorySettingsIsVisible.Value;
            }
        }

        /// <summary>
        /// Compares only the check state with the factory value; the lock, read-only and visibility
        /// flags are ignored.
        /// </summary>
        public bool HasFactoryValue()
        {
            bool isChecked = (FactorySettingsValue == 1) ? true : false;

            return isChecked == IsChecked;
        }

        protected override void OnUpdate(SiSParameterValueCompactInfo updateInfo)
        {
            base.OnUpdate(updateInfo);

            // Without an original value there is nothing to map to IsChecked, so the update is
            // skipped.
            if (OriginalValue != null && OriginalValue.m_Value != null)
            {
                SiSRangeInfo newVal = OriginalValue.m_Value;
                IsChecked = GetBoolFromRange(newVal);

                if (updateInfo.isVisible.HasValue)
                {
                    IsVisible = updateInfo.isVisible.Value;
                }
            }
        }

        public override void OnValueChanged()
        {
            // Only direct edits get past this check: during a base update (IsUpdating) or a
            // dependency update, no message is sent and IsCurrent is not touched.
            // base.OnValueChanged still runs in every case.
            if (!IsUpdating && !IsUpdatingDependency)
            {
                if (!SiCCompactParametersManager.Instance.IsResetting) //verhindert, das MessageSend nicht ausgeführt wird das IsValueChanged auf false steht
                {
                    SendDependencyMessage();
                }
                if (!IsCurrent)
                {
                    IsCurrent = true; //alle anderen Elemente in der Liste auf IsCurrent = false, falls es ein aktives Element gab
                }
            }

            base.OnValueChanged();
        }

        public void UpdateCurrentValue(SiSParameterValueCompactInfo updateInfo)
        {
            IsValueOutOfRange = updateInfo.m_bHighlight;

            // The update is parked in the timer's Tag, where UpdateDependencyParameters reads it
            // and clears it again once applied.
            _hasBeenIndirectlyModifiedTimer.Tag = updateInfo;

            UpdateDependencyParameters();
            //zeitverzögertes ausgrauen des HL.
            if (updateInfo.m_bHighlight)
            {
                // The Tick handler clears IsValueOutOfRange after the three-second interval, so a
                // highlighted change shows only briefly.
                _hasBeenIndirectlyModifiedTimer.Start();
            }
            else
            {
                // Without a highlight no timer runs, so the Tag is dropped here.
                _hasBeenIndirectlyModifiedTimer.Tag = null;
            }
        }

        /// <summary>
        /// A flag counts as changed only if the original carries it. For example, when m_tsIsLocked
        /// is null, toggling IsLocked never marks the item changed.
        /// </summary>
        protected override void UpdateIsValueChanged()
        {
            bool isLockedChanged = false;
            bool isVisibleChanged = false;
            bool isReadOnlyChanged = false;

            if (OriginalValue.m_tsIsLocked.HasValue)
            {
                isLockedChanged = (IsLocked != OriginalValue.m_tsIsLocked.Value);
            }

            if (OriginalValue.m_tsIsReadOnly.HasValue)
            {
                isReadOnlyChanged = (IsReadOnly != OriginalValue.m_tsIsReadOnly.Value);
            }

            if (OriginalValue.isVisible.HasValue)
            {
                isVisibleChanged = IsVisible != OriginalValue.isVisible.Value;
            }

            // For example, an original value read as unchecked with IsChecked now true gives
            // IsValueChanged true whatever the flags are.
            IsValueChanged = ((IsChecked != GetBoolFromRange(OriginalValue.m_Value)) || isLockedChanged || isReadOnlyChanged || isVisibleChanged);
        }

        #endregion
        #region Dependency Logic

        private void UpdateDependencyParameters()
        {
            // Returns at once when nothing is pending, such as a null Tag after an earlier apply
            // or reset.
            if (!(_hasBeenIndirectlyModifiedTimer.Tag is SiSParameterValueCompactInfo dependendInfo))
            {
                return;
            }
            //Das erfolgt eine indirekte Änderung. Hier darf das MessageSend nicht aufgerufen werden
            IsUpdatingDependency = true;
            if (dependendInfo.m_Value != null)
            {
                IsChecked = GetBoolFromRange(dependendInfo.m_Value);
            }
            if (dependendInfo.m_tsIsReadOnly.HasValue)
            {
                IsReadOnly = dependendInfo.m_tsIsReadOnly.Value;
            }
            if (dependendInfo.isVisible.HasValue)
            {
                IsVisible = dependendInfo.isVisible.Value;
            }
            // Recomputed while IsUpdatingDependency is still true, so the state set by the
            // dependency counts against the original.
            UpdateIsValueChanged();
            IsUpdatingDependency = false;
            // Clearing the Tag stops the same update from being applied twice.
            _hasBeenIndirectlyModifiedTimer.Tag = null;
        }

        #endregion

        #region Property Changed

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Only a change to IsCurrent is handled; all other property names pass through to the
            // base only.
            if (propertyName.Equals("IsCurrent"))
            {
                if (IsCurrent && ParentPreset != null && !ParentPreset.IsEditing) //die letzte Bedingung ist dafür da, dass beim laden der Presense der Fokus-Switch nicht direkt gesetzt wird.
                {
                    SetFocusSwitch = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Only another check-box item can match, and it must agree on ParameterID, IsLocked,
        /// IsReadOnly, IsVisible and IsChecked; other item types give false even when the ID is the
        /// same.
        /// </summary>
        public bool HaveSameValues(SiCParameterEditorCompactItemViewModel compareToParameter)
        {
            if (!(compareToParameter is SiCParameterEditorCompactItemCheckBoxViewModel compareTo))
            {
                return false;
            }

            return (compareTo.ParameterID == ParameterID &&
                    compareTo.IsLocked == IsLocked &&
                    compareTo.IsReadOnly == IsReadOnly &&
                    compareTo.IsVisible == IsVisible &&
                    compareTo.IsChecked == IsChecked);
        }

        #region Event Handling

        /// <summary>
        /// Stopping the timer makes it fire once per Start. The Tag is left as it is, because
        /// UpdateDependencyParameters has already cleared it.
        /// </summary>
        private void IndirectlyModifiedTimer_Elapsed(object sender, EventArgs e)
        {
            _hasBeenIndirectlyModifiedTimer.Stop();
            IsValueOutOfRange = false;
        }

        #endregion
    }
}
