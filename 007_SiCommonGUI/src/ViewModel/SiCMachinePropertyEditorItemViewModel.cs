/*
 * Base editor item for one machine property. On update it copies the property's ID, header and
 * description into the item, and it keeps the header and description of the stored original in
 * step. Header and description are taken only when SiSStringTemplates.IsIgnore returns false for
 * them. A selection change raises rangeInfoOnChange through the master-detail action unless an
 * update is in progress, then sets IsSelected back to the stored flag. Two boolean dependency
 * properties, both false by default, carry the text keyboard focus state and a focus switch for
 * binding.
 */
using System;
using System.Windows;
using FenraNo.CustomControls;
using VelleVan.Consts;
using VelleVan;
using FenraNo.Base;

namespace SiCommonGUI.ViewModel
{
    public class SiCMachinePropertyEditorItemViewModel : SiCMasterDetailControlItemViewModel<SiSMachinePropertyInfo, SiEGenericMachinesCommand>
    {
        public const string ComponentResourceKeyResourceId = "SiCMachinePropertyEditorItemViewModel";

        public static readonly DependencyProperty IsTextKeyboardFocusedProperty =
            DependencyProperty.Register("IsTextKeyboardFocused", typeof(bool), typeof(SiCMachinePropertyEditorItemViewModel), new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(false)]
        public bool IsTextKeyboardFocused
        {
            get { return (bool)GetValue(IsTextKeyboardFocusedProperty); }
            set { SetValue(IsTextKeyboardFocusedProperty, value); }
        }
        public static readonly DependencyProperty SetTextFocusSwitchProperty =
            DependencyProperty.Register("SetTextFocusSwitch", typeof(bool), typeof(SiCMachinePropertyEditorItemViewModel), new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(false)]
        public bool SetTextFocusSwitch
        {
            get { return (bool)GetValue(SetTextFocusSwitchProperty); }
            set { SetValue(SetTextFocusSwitchProperty, value); }
        }

        public SiCMachinePropertyEditorItemViewModel(SiSMachinePropertyInfo originalValue)
            : base(originalValue)
        {
            // Uses typeof of this class, not GetType(), so derived items such as the slider item
            // get the same style key.
            this.StyleResourceKey = new ComponentResourceKey(typeof(SiCMachinePropertyEditorItemViewModel), ComponentResourceKeyResourceId);
        }

        protected override VerticalAlignment GetBannerVerticalAlignment()
        {
            return VerticalAlignment.Center;
        }

        protected override VerticalAlignment GetSelectionVerticalAlignment()
        {
            return VerticalAlignment.Stretch;
        }

        protected override double GetSelectionHeight()
        {
            // A NaN height lets WPF size the selection area to its content.
            return Double.NaN;
        }

        protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdate(updateValue);
            if (updateValue != null)
            {
                Id = updateValue.m_MachinePropertyID;
                // A field that IsIgnore accepts leaves the current Header or Description
                // untouched, so a partial update keeps the earlier text.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    Header = updateValue.m_sHeader;
                }
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    Description = updateValue.m_sDescription;
                }
            }
        }

        protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
            if (updateValue != null)
            {
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    OriginalValue.m_sDescription = updateValue.m_sDescription;
                }
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    OriginalValue.m_sHeader = updateValue.m_sHeader;
                }
            }
        }
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            if (!IsUpdating)
                RaiseMasterDetailActionTriggered(SiEGenericMachinesCommand.rangeInfoOnChange);
            // The final value always comes from OriginalValue.isSelected, with null read as false,
            // whatever selection triggered this call.
            IsSelected = OriginalValue.isSelected ?? false;
        }
    }
}
