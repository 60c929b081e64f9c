/*
 * Keeps a parameter's selected flag in a WPF dependency property and posts a selection-list
 * message when the user changes the flag. Updates from the model write IsChecked. The
 * property-changed callback compares the new value with OriginalValue's checked info. If they
 * differ and no update is in progress, it sends a copy of the parameter info that carries the new
 * flag. OnUpdateOriginalValue keeps OriginalValue's checked info in step with incoming data.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemCheckBoxViewModel : SiCParameterEditorItemViewModel
    {
        #region public Interfaces
        /// <summary>
        /// Defaults to false. Every change runs IsCheckedPropertyChanged, and that callback decides
        /// whether a message goes out.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked",
           typeof(bool), typeof(SiCParameterEditorItemCheckBoxViewModel), new FrameworkPropertyMetadata
           (false, IsCheckedPropertyChanged));

        [Browsable(false)]
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Passes null, so OriginalValue starts empty, and the callback's null checks suppress any
        /// send until a value is assigned.
        /// </summary>
        public SiCParameterEditorItemCheckBoxViewModel() : this(null)
        {
        }

        public SiCParameterEditorItemCheckBoxViewModel(SiSConfigParametersInfo originalValue)
            : base(originalValue)
        {
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Does nothing while IsUpdating is set. It fills the message from the object returned by
        /// SiCDeepCopyHelper.DeepCopy rather than from OriginalValue itself, then overrides the
        /// flag and the range action and targets the main selection list.
        /// </summary>
        private void SendCurrentState()
        {
            if (!IsUpdating)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();

                data.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(this.OriginalValue);
                data.selectionClickType = SiESelectionClickType.Left;

                // Relies on the copy having non-null m_checkedInfo and m_rangeInfo; the callback
                // checks m_checkedInfo only on OriginalValue.
                data.m_ParameterInfo.m_checkedInfo.isSelected = this.IsChecked;
                data.m_ParameterInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.SetValue;
                data.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Main);


                new VelleVan.SiCAPIMessageWFASelectionListLevel2(data).Post();
            }
        }

        private static void IsCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = sender as SiCParameterEditorItemCheckBoxViewModel;
            if (item != null && args.NewValue != null)
            {
                if (item.OriginalValue != null && item.OriginalValue.m_checkedInfo != null)
                {
                    // oldState is a nullable bool, so a stored null counts as different from both
                    // true and false and triggers a send. Old true with new true sends nothing.
                    bool? oldState = item.OriginalValue.m_checkedInfo.isSelected;
                    bool newState = (bool)args.NewValue;

                    if (oldState != newState)
                    {
                        item.SendCurrentState();
                    }
                }
            }
        }
        #endregion

        #region Overrides
        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {
            base.OnOriginalValueChanged(oldValue, newValue);
        }

        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            // A null isSelected leaves IsChecked as it is. Assigning IsChecked here fires the
            // callback, and IsUpdating then decides whether a message is posted.
            if (updateValue != null && updateValue.m_checkedInfo != null && updateValue.m_checkedInfo.isSelected != null)
            {
                IsChecked = updateValue.m_checkedInfo.isSelected.Value;
            }
        }

        protected override void OnUpdateOriginalValue(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);

            // If OriginalValue has no checked info, the incoming object is adopted as it is;
            // otherwise UpdateFromTo copies it into the existing instance. OriginalValue itself
            // must be non-null here.
            if (updateValue != null && updateValue.m_checkedInfo != null)
            {
                if (OriginalValue.m_checkedInfo == null)
                {
                    OriginalValue.m_checkedInfo = updateValue.m_checkedInfo;
                }
                else
                {
                    SiCModelBasedViewModel<SiSConfigParametersInfo>.UpdateFromTo(updateValue.m_checkedInfo, OriginalValue.m_checkedInfo);
                }
            }
        }
        #endregion
    }
}
