using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using FenraNo.Base;
using SiCommonGUI.Data;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Button of a selection list that shows one item info through an icon presenter whose
    /// template is named by TemplateName. The info's values are kept in DataObject for the
    /// template, its flags set the selected, enabled and visible state of the button, and a click
    /// goes to OnIconClicked, where subclasses send the response for their info.
    /// </summary>
    public class SiCIconPresenterButton : Button
    {
        /// <summary>
        /// The size the icon presenter shows the item in, in pixels.
        /// </summary>
        public enum IconPresenterSize
        {
            Size420 = 420
        }

        public static readonly DependencyProperty ItemInfoProperty =
            DependencyProperty.Register("ItemInfo", typeof(SiSListItemInfoBase), typeof(SiCIconPresenterButton),
                new PropertyMetadata(null, (d, e) => ((SiCIconPresenterButton)d).OnItemInfoChanged((SiSListItemInfoBase)e.OldValue, (SiSListItemInfoBase)e.NewValue)));

        public static readonly DependencyProperty SelectedProperty =
            DependencyProperty.Register("Selected", typeof(bool), typeof(SiCIconPresenterButton),
                new PropertyMetadata(false, (d, e) => ((SiCIconPresenterButton)d).UpdateVisualStates(true)));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SiCIconPresenterButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(IconPresenterSize), typeof(SiCIconPresenterButton), new PropertyMetadata(default(IconPresenterSize)));

        public static readonly DependencyProperty IconNameProperty =
            DependencyProperty.Register("IconName", typeof(string), typeof(SiCIconPresenterButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty FlatIconProperty =
            DependencyProperty.Register("FlatIcon", typeof(System.Windows.Media.Geometry), typeof(SiCIconPresenterButton), new PropertyMetadata(null));
        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey", typeof(object), typeof(SiCIconPresenterButton), new PropertyMetadata(null));

        public SiCIconPresenterButton()
        {
            IconPresenter = new Control();
            Content = IconPresenter;
            DataObject = new SiCDynamicGuiObject();
        }

        public SiSListItemInfoBase ItemInfo
        {
            get { return (SiSListItemInfoBase)GetValue(ItemInfoProperty); }
            set { SetValue(ItemInfoProperty, value); }
        }

        public bool Selected
        {
            get { return (bool)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }

        public IconPresenterSize Size
        {
            get { return (IconPresenterSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string IconName
        {
            get { return (string)GetValue(IconNameProperty); }
            set { SetValue(IconNameProperty, value); }
        }

        /// <summary>
        /// The flat (geometry) icon that the template can show instead of the image.
        /// </summary>
        public System.Windows.Media.Geometry FlatIcon
        {
            get { return (System.Windows.Media.Geometry)GetValue(FlatIconProperty); }
            set { SetValue(FlatIconProperty, value); }
        }

        /// <summary>
        /// The key whose shortcut gesture the button shows.
        /// </summary>
        public object ShortcutKey
        {
            get { return GetValue(ShortcutKeyProperty); }
            set { SetValue(ShortcutKeyProperty, value); }
        }

        /// <summary>
        /// The key of the list the button is shown in; its responses carry it.
        /// </summary>
        public SiCSelectionListKey ListKey { get; set; }

        /// <summary>
        /// The values of the item info under their property names, for the template.
        /// </summary>
        public SiCDynamicObject DataObject { get; private set; }

        /// <summary>
        /// The values of the item info read as members, e.g. UserControl.GroupID.
        /// </summary>
        public dynamic UserControl
        {
            get { return DataObject; }
        }

        /// <summary>
        /// The control that shows the item; its template is the resource named TemplateName.
        /// </summary>
        protected Control IconPresenter { get; private set; }

        protected virtual string TemplateName
        {
            get { return "SiRIconPresenterTemplate"; }
        }

        /// <summary>
        /// True if info stands for the item this button shows. The config parameter lists, the
        /// case list and the plain icon presenter's infos without a button of their own show their
        /// infos through this button: they match on their key fields, as the typed buttons, the
        /// case model and the side panel adapters do (a side panel item on its item type).
        /// </summary>
        public virtual bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            if (ItemInfo is SiSConfigParametersInfo parameters)
            {
                return info is SiSConfigParametersInfo other && parameters.m_eParameters == other.m_eParameters
                    && string.Compare(parameters.m_sGroupID, other.m_sGroupID, true) == 0;
            }
            if (ItemInfo is SiSParameterSetDTOInfo parameterSet)
            {
                return info is SiSParameterSetDTOInfo other && parameterSet.m_ParamSetName == other.m_ParamSetName;
            }
            if (ItemInfo is SiSCaseInfo caseInfo)
            {
                return info is SiSCaseInfo other && caseInfo.m_sCaseID == other.m_sCaseID;
            }
            if (ItemInfo is SiSCaseDetailsRestorationInfo restoration)
            {
                return info is SiSCaseDetailsRestorationInfo other && restoration.m_sRestorationID == other.m_sRestorationID;
            }
            if (ItemInfo is SiSListInfo listInfo)
            {
                return info is SiSListInfo other && listInfo.m_sId == other.m_sId;
            }
            if (ItemInfo is SiSMaterial material)
            {
                return info is SiSMaterial other && material.m_uiMaterialID == other.m_uiMaterialID;
            }
            if (ItemInfo is SiSMaterialClassInfo materialClass)
            {
                return info is SiSMaterialClassInfo other && materialClass.m_nID == other.m_nID;
            }
            if (ItemInfo is SiSTiBaseCompanyInfo tiBaseCompany)
            {
                return info is SiSTiBaseCompanyInfo other && tiBaseCompany.m_uiID == other.m_uiID;
            }
            if (ItemInfo is SiSTiScanInfo tiScan)
            {
                return info is SiSTiScanInfo other && tiScan.m_uiTiScanID == other.m_uiTiScanID;
            }
            if (ItemInfo is SiSSidePanelLabelValueInfo labelValue)
            {
                return info is SiSSidePanelLabelValueInfo other && labelValue.m_iID == other.m_iID;
            }
            if (ItemInfo is SiSSidePanelItemInfo sidePanelItem)
            {
                return info is SiSSidePanelItemInfo other && sidePanelItem.m_eSidePanelItemType == other.m_eSidePanelItemType;
            }
            return Equals(ItemInfo, info);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadTemplate();
            UpdateVisualStates(false);
        }

        protected void LoadTemplate()
        {
            ControlTemplate template = TemplateName != null ? TryFindResource(TemplateName) as ControlTemplate : null;
            // A presenter given a style of its own (the parameter slider) takes its template from it.
            if (template != null && IconPresenter.Style == null)
            {
                IconPresenter.Template = template;
                IconPresenter.ApplyTemplate();
            }
        }

        /// <summary>
        /// Takes the values and the flags of the new info over; a flag the info leaves null stays.
        /// </summary>
        protected virtual void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            if (newItemInfo == null)
            {
                return;
            }
            LoadTemplate();
            DataObject.Update(newItemInfo);
            if (newItemInfo.isSelected.HasValue)
            {
                Selected = newItemInfo.isSelected.Value;
            }
            if (newItemInfo.isEnabled.HasValue)
            {
                GetEnableControl().IsEnabled = newItemInfo.isEnabled.Value;
            }
            if (newItemInfo.isVisible.HasValue)
            {
                Visibility = newItemInfo.isVisible.Value ? Visibility.Visible : Visibility.Collapsed;
            }
            object identification = GetAutomationIdentification();
            if (identification != null)
            {
                AutomationProperties.SetAutomationId(this, GetType().Name + "_" + identification);
            }
            UpdateVisualStates(true);
        }

        /// <summary>
        /// Called on a click of the button; subclasses send the response for their info. A case of
        /// the case list is answered with its id, as the case model does; a parameter of the config
        /// parameter lists with the parameter, as the parameter button without slider does.
        /// </summary>
        protected virtual void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSCaseInfo caseInfo = ItemInfo as SiSCaseInfo;
            if (caseInfo != null)
            {
                SendResponse(new SiSMessageWFASelectionListData { selectionListKey = ListKey, selectionClickType = clickType, isSelected = true, m_sCaseID = caseInfo.m_sCaseID });
            }
            SiSConfigParametersInfo parameters = ItemInfo as SiSConfigParametersInfo;
            if (parameters != null)
            {
                SendResponse(new SiSMessageWFASelectionListData { selectionListKey = ListKey, selectionClickType = clickType, m_ParameterInfo = parameters });
            }
        }

        /// <summary>
        /// The value that tells this button from the others of its list in its automation id, or
        /// null for none.
        /// </summary>
        protected virtual object GetAutomationIdentification()
        {
            return null;
        }

        /// <summary>
        /// The element that the enabled flag of the item info enables or disables.
        /// </summary>
        protected virtual UIElement GetEnableControl()
        {
            return this;
        }

        protected virtual void UpdateVisualStates(bool useTransitions)
        {
            VisualStateManager.GoToState(IconPresenter, IsEnabled ? (IsMouseOver ? "MouseOver" : "Normal") : "Disabled", useTransitions);
            VisualStateManager.GoToState(IconPresenter, Selected ? "Selected" : "Unselected", useTransitions);
        }

        protected void SetText(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Shows the text of the resource "IDS_" + name, e.g. IDS_Export for Export.
        /// </summary>
        protected void SetTextByResource(string name)
        {
            SetText(FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + name, ""));
        }

        /// <summary>
        /// Shows the icon of the given name, or the fallback icon when no resource has that name.
        /// </summary>
        protected void SetIconName(string iconName, string fallbackIconName = "")
        {
            IconName = TryFindResource(iconName) != null ? iconName : fallbackIconName;
        }

        protected void SendResponse(SiSMessageWFASelectionListData data)
        {
            new SiCAPIMessageWFASelectionListLevel2(data).Post();
        }

        protected override void OnClick()
        {
            base.OnClick();
            OnIconClicked(this, SiESelectionClickType.SingleClick);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            OnIconClicked(this, SiESelectionClickType.DoubleClick);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateVisualStates(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateVisualStates(true);
        }
    }
}
