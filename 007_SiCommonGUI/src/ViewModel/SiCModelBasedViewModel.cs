#region Using directives
using System;
using System.Windows;
using FenraNo.Base;
using FenraNo.SelectionList;
using VelleVan.Consts;
using VelleVan.Diagnostics;
using System.ComponentModel;
using System.Linq;
#endregion

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// View model class that maintains a model instance.
    /// </summary>
    /// <typeparam name="T">Generic type that must derive from SiSItemInfoBase.</typeparam>
    public class SiCModelBasedViewModel<T> : SiCSelectableItemNotifyObject, SiIModelBasedViewModel where T : SiSItemInfoBase
    {
        #region Constants

        /// <summary>
        /// Option to not to update the Id property.
        /// Value is -1.
        /// </summary>
        public const int IgnoreId = -1;
        #endregion

        #region Locals

        /// <summary>
        /// Wird gesetzt so lange der eigentliche Wert die OnOriginalValueChanged-Methode gesetzt wird um zu verhindern das erneut Update() aufgerufen wird
        /// </summary>
        private bool _lockOriginalValueChanged = false;

        private Boolean m_highlight = false;
        #endregion

        #region DependencyProperty Changed Implementation

        /// <summary>
        /// Benutze die diese Event um auf die Änderung einer beliebigen DependencyProperty zu reagieren.
        /// </summary>
        public event DependencyPropertyChangedEventHandler DependencyPropertyChanged = delegate { };

        public Boolean Highlight
        {
            get { return m_highlight; }
            set
            {
                // The guard makes repeated updates with the same flag silent.
                if (m_highlight != value)
                {
                    m_highlight = value;
                    OnPropertyChanged("Highlight");
                }
            }
        }

        protected bool IsUpdating { get; private set; }

        /// <summary>
        /// Returns the type of the wrapped ItemInfo type.
        /// </summary>
        public Type WrappedItemInfoType
        {
            get { return typeof(T); }
        }
        #endregion

        #region OriginalValue

        /// <summary>
        /// Gibt oder setzt den originalen Wert des ViewModels.
        /// </summary>
        [Browsable(false)]
        public T OriginalValue
        {
            get { return (T)GetValue(OriginalValueProperty); }
            set { SetValue(OriginalValueProperty, value); }
        }
        public static readonly DependencyProperty OriginalValueProperty = DependencyProperty.Register("OriginalValue", typeof(T), typeof(SiCModelBasedViewModel<T>), new FrameworkPropertyMetadata(null, OriginalValueChanged));
        private static void OriginalValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var viewModel = sender as SiCModelBasedViewModel<T>;
            // A null new value is ignored, and while Update is writing OriginalValue itself the
            // lock stops it from recursing into Update again.
            if (viewModel != null && args.NewValue != null && !viewModel._lockOriginalValueChanged)
            {
                viewModel.OnOriginalValueChanged( (T)args.OldValue, (T)args.NewValue );
            }
        }
        #endregion

        #region Id

        /// <summary>
        /// Id is read-only to outside callers; only derived classes can set it through the key. It
        /// defaults to IgnoreId (-1).
        /// </summary>
        protected static readonly DependencyPropertyKey IdPropertyKey = DependencyProperty.RegisterReadOnly("Id", typeof(int), typeof(SiCModelBasedViewModel<T>), new FrameworkPropertyMetadata(IgnoreId));
        public static readonly DependencyProperty IdProperty = IdPropertyKey.DependencyProperty;

        /// <summary>
        /// Gibt oder setzt die Id des ViewModels.
        /// </summary>
        [Browsable(false)]
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            protected set { SetValue(IdPropertyKey, value); }
        }
        #endregion

        #region SetFocusSwitch

        public static readonly DependencyProperty SetFocusSwitchProperty = DependencyProperty.Register("SetFocusSwitch", typeof(bool), typeof(SiCModelBasedViewModel<T>), new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        public Boolean SetFocusSwitch
        {
            get { return (Boolean)GetValue(SetFocusSwitchProperty); }
            set { SetValue(SetFocusSwitchProperty, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ModelBasedViewModel class.
        /// </summary>
        public SiCModelBasedViewModel()
            : this(default(T), IgnoreId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ModelBasedViewModel class.
        /// </summary>
        /// <param name="originalValue">The original value of this instance.</param>
        public SiCModelBasedViewModel(T originalValue)
            : this(originalValue, IgnoreId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ModelBasedViewModel class.
        /// </summary>
        /// <param name="originalValue">The original value of this instance.</param>
        public SiCModelBasedViewModel(T originalValue, int id)
        {
            // In the constructor, a non-null originalValue raises OriginalValueChanged, which runs
            // Update(value, false), so base values get applied during construction.
            this.OriginalValue = originalValue;

            // Passing IgnoreId keeps the default, so -1 can never be stored as a real Id.
            if (id != IgnoreId)
            {
                Id = id;
            }
        }

        #endregion
        #region Private Methods


        /// <summary>
        /// Setzt die Basis Wert in das View Model aus dem ItemInfo Objekt
        /// </summary>
        /// <param name="currentValue">Das ItemInfoobjekt</param>
        private void SetBaseValues(SiSItemInfoBase currentValue)
        {
            if (currentValue != null)
            {
                // A null flag means "leave unchanged", but Highlight is not nullable and is always
                // overwritten.
                if (currentValue.isEnabled.HasValue)
                {
                    this.IsEnabled = currentValue.isEnabled.Value;
                }
                if (currentValue.isSelected.HasValue)
                {
                    this.IsSelected = currentValue.isSelected.Value;
                }
                if (currentValue.isVisible.HasValue)
                {
                    IsVisible = currentValue.isVisible.Value;
                }
                this.Highlight = currentValue.m_bHighlight;
            }
        }

        private void RaiseDependencyPropertyChanged(DependencyProperty property, object oldValue, object newValue)
        {
            DependencyPropertyChanged(this, new DependencyPropertyChangedEventArgs(property, oldValue, newValue));
        }

        #endregion

        #region SiIModelBasedViewModel methods

        /// <summary>
        /// Update function that updates the current view model with the passed value.
        /// </summary>
        /// <param name="updateValue">the current value</param>
        public void Update(T updateValue, bool refreshOriginalValue = true)
        {
            // A null update does nothing, and IsUpdating is not raised.
            if (null != updateValue)
            {
                // If OnUpdate throws, IsUpdating stays true, because there is no try/finally.
                this.IsUpdating = true;
                OnUpdate(updateValue);

                if (refreshOriginalValue)
                {
                    // The first non-null update becomes OriginalValue itself, by reference; later
                    // updates merge into that object through OnUpdateOriginalValue, and the
                    // property value never changes again.
                    if (this.OriginalValue == null)
                    {
                        this._lockOriginalValueChanged = true;
                        // SetCurrentValue under the lock stores the value without re-entering
                        // Update through OriginalValueChanged.
                        this.SetCurrentValue(SiCModelBasedViewModel<T>.OriginalValueProperty, updateValue);
                        this._lockOriginalValueChanged = false;
                    }
                    else
                    {
                        OnUpdateOriginalValue(updateValue);
                    }
                }
                this.IsUpdating = false;
            }
        }
        /// <summary>
        /// Static method to use in the Update method to avoid duplicate code between differnet view models.
        /// </summary>
        public static void UpdateRangeInfo(SiSRangeInfo target, SiSRangeInfo updateInfo)
        {
            if (target == null || updateInfo == null)
            {
                return;
            }

            // None and Delete actions are dropped entirely; even the enabled, selected and visible
            // flags are not copied.
            if (updateInfo.eMsgAction == SiEMessageAction.None || updateInfo.eMsgAction == SiEMessageAction.Delete)
            {
                return;
            }

            UpdateFromTo(updateInfo, target);

            if (updateInfo.m_bIsSnapToTickEnabled.HasValue)
            {
                target.m_bIsSnapToTickEnabled = updateInfo.m_bIsSnapToTickEnabled;
            }
            // NaN means "not sent" for the double fields; any other value, including 0, overwrites
            // the target.
            if (!Double.IsNaN(updateInfo.m_dInitValue))
            {
                target.m_dInitValue = updateInfo.m_dInitValue;
            }
            if (!Double.IsNaN(updateInfo.m_dValue))
            {
                target.m_dValue = updateInfo.m_dValue;
            }
            if (!Double.IsNaN(updateInfo.m_dMinimum))
            {
                target.m_dMinimum = updateInfo.m_dMinimum;
            }
            if (!Double.IsNaN(updateInfo.m_dMaximum))
            {
                target.m_dMaximum = updateInfo.m_dMaximum;
            }
            // The step sizes also treat 0.0 as "not sent", so a step can never be reset to zero
            // this way; for example, SmallChange 0.0 keeps the old step.
            if (!Double.IsNaN(updateInfo.m_dSmallChange) && updateInfo.m_dSmallChange != 0.0)
            {
                target.m_dSmallChange = updateInfo.m_dSmallChange;
            }
            if (!Double.IsNaN(updateInfo.m_dLargeChange) && updateInfo.m_dLargeChange != 0.0)
            {
                target.m_dLargeChange = updateInfo.m_dLargeChange;
            }
            if (!Double.IsNaN(updateInfo.m_dSlidebarSlideFactor))
            {
                target.m_dSlidebarSlideFactor = updateInfo.m_dSlidebarSlideFactor;
            }
            if (!Double.IsNaN(updateInfo.m_dTickFrequency))
            {
                target.m_dTickFrequency = updateInfo.m_dTickFrequency;
            }
            if (updateInfo.m_eRangeManipulation != SiERangeManipulation.InvalidRangeManipulationEnabled)
            {
                target.m_eRangeManipulation = updateInfo.m_eRangeManipulation;
            }
            if (!updateInfo.IsPrecisionIgnore())
            {
                target.m_iPrecision = updateInfo.m_iPrecision;
            }
            // A null unit and the ignore template both keep the old unit; an empty string is
            // copied.
            if (updateInfo.m_sUnit != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sUnit))
            {
                target.m_sUnit = updateInfo.m_sUnit;
            }
            if (updateInfo.m_tsHasValueChanges.HasValue)
            {
                target.m_tsHasValueChanges = updateInfo.m_tsHasValueChanges;
            }
            if (updateInfo.m_tsIsMinMaxGUIValidationActive.HasValue)
            {
                target.m_tsIsMinMaxGUIValidationActive = updateInfo.m_tsIsMinMaxGUIValidationActive;
            }
        }

        protected static void UpdateFromTo(SiSItemInfoBase from, SiSItemInfoBase to)
        {
            if (from != null && to != null)
            {
                if (from.isEnabled != null)
                {
                    to.isEnabled = from.isEnabled;
                }
                if (from.isSelected != null)
                {
                    to.isSelected = from.isSelected;
                }
                if (from.isVisible != null)
                {
                    to.isVisible = from.isVisible;
                }
                // Unlike the nullable flags, highlight is always copied, so a partial update
                // clears an existing highlight unless it sets it again.
                to.m_bHighlight = from.m_bHighlight;
            }
        }

        #endregion

        #region DependencyObject

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Every dependency property change is forwarded to DependencyPropertyChanged; the
            // event starts with an empty delegate, so raising it needs no null check.
            RaiseDependencyPropertyChanged(e.Property, e.OldValue, e.NewValue);
        }

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Called whenever the OriginalValue property has been changed.
        /// </summary>
        protected virtual void OnOriginalValueChanged(T oldValue, T newValue)
        {
            if (null != newValue)
            {
                // refreshOriginalValue is false so that Update does not write back into
                // OriginalValue, which has just changed.
                this.Update(newValue, false);
            }
        }

        /// <summary>
        /// Gets called when the Update method is called. 
        /// Have a look in the Update method implementations of the corresponding sub classes to see how this method can be overriden.
        /// </summary>
        /// <param name="updateValue">A new instance of the trace data class this view model is wrapping.</param>
        protected virtual void OnUpdate(T updateValue)
        {
            if (updateValue != null)
            {
                this.SetBaseValues(updateValue);
            }
        }

        /// <summary>
        /// Gets called when the Update method is called. 
        /// Have a look in the Update method implementations of the corresponding sub classes to see how this method can be overriden.
        /// </summary>
        /// <param name="updateValue">A new instance of the trace data class this view model is wrapping.</param>
        protected virtual void OnUpdateOriginalValue(T updateValue)
        {
            if (updateValue != null)
            {
                // This merges into the stored OriginalValue object in place, so anyone holding
                // that reference sees the new flags.
                UpdateFromTo(updateValue, this.OriginalValue);
            }
        }
        #endregion
    }
}
