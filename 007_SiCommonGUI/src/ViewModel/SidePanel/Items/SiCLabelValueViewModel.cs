/*
 * Side-panel row with a label column and a value column, each holding either plain text with a
 * colour string or a nested side-panel item. Update expects label-value info: non-empty strings
 * overwrite the text and colour properties, while empty or null ones keep the previous value, so
 * an update cannot clear a field. Each nested item follows the message action on its info. A
 * create builds a fresh item view model through an adapter that shares this row's selection list
 * key, an update forwards to the existing item, and a remove clears it. Values are written with
 * SetCurrentValue, so bindings on these properties are kept.
 */
using System.Windows;

using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCLabelValueViewModel : SiCSidePanelItemViewModel
	{
		#region Properties

        /// <summary>
        /// Label and value text default to the empty string.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register
	    (
            "Label", typeof(string), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(string.Empty)
        );

        [System.ComponentModel.Description("Label"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string Label
		{
			get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
		}

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register
        (
            "Value", typeof(string), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(string.Empty)
        );

        [System.ComponentModel.Description("Value"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string Value
		{
			get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
		}

        /// <summary>
        /// Colours are held as plain strings. They default to the empty string and are replaced
        /// only by non-empty values from Update.
        /// </summary>
        public static readonly DependencyProperty LabelColorProperty = DependencyProperty.Register
        (
            "LabelColor", typeof(string), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(string.Empty)
        );

        [System.ComponentModel.Description("Farbe des Label"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string LabelColor
		{
			get { return (string)GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
		}

        public static readonly DependencyProperty ValueColorProperty = DependencyProperty.Register
        (
            "ValueColor", typeof(string), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(string.Empty)
        );

        [System.ComponentModel.Description("Farbe des Value"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string ValueColor
		{
			get { return (string)GetValue(ValueColorProperty); }
            set { SetValue(ValueColorProperty, value); }
		}

        /// <summary>
        /// Holds the nested item view model for the label column. It is null until a create arrives
        /// and again after a remove.
        /// </summary>
        public static readonly DependencyProperty LabelItemProperty = DependencyProperty.Register
        (
            "LabelItem", typeof(SiCSidePanelItemViewModel), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(null)
        );

        [System.ComponentModel.Description("SidepanelItem für die Label-Spalte"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public SiCSidePanelItemViewModel LabelItem
		{
			get { return (SiCSidePanelItemViewModel)GetValue(LabelItemProperty); }
            set { SetValue(LabelItemProperty, value); }
		}

        public static readonly DependencyProperty ValueItemProperty = DependencyProperty.Register
        (
            "ValueItem", typeof(SiCSidePanelItemViewModel), typeof(SiCLabelValueViewModel), new FrameworkPropertyMetadata(null)
        );

        [System.ComponentModel.Description("SidepanelItem für die Value-Spalte"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public SiCSidePanelItemViewModel ValueItem
		{
			get { return (SiCSidePanelItemViewModel)GetValue(ValueItemProperty); }
            set { SetValue(ValueItemProperty, value); }
		}

        #endregion

        #region Methods
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);
            // The cast yields null for any other info type, so only label-value info should be
            // passed here.
            SiSSidePanelLabelValueInfo labelValueInfo = updateInfo as SiSSidePanelLabelValueInfo;

            // For example, an m_label of "Depth" replaces Label, while null or "" leaves the old
            // label showing.
            if(labelValueInfo.m_label != null  && labelValueInfo.m_label != string.Empty)
            {
                SetCurrentValue(LabelProperty, labelValueInfo.m_label);
            }

            if (labelValueInfo.m_value != null && labelValueInfo.m_value != string.Empty)
            {
                SetCurrentValue(ValueProperty, labelValueInfo.m_value);
            }

            if (labelValueInfo.m_labelColor != null && labelValueInfo.m_labelColor != string.Empty)
            {
                SetCurrentValue(LabelColorProperty, labelValueInfo.m_labelColor);
            }

            if (labelValueInfo.m_valueColor != null && labelValueInfo.m_valueColor != string.Empty)
            {
                SetCurrentValue(ValueColorProperty, labelValueInfo.m_valueColor);
            }

            
            //handle labelItem
            if(labelValueInfo.m_labelItem != null && labelValueInfo.m_labelItem.eMsgAction != SiEMessageAction.eNoAction)
            {
                //create
                if(labelValueInfo.m_labelItem.eMsgAction == SiEMessageAction.eCreate && labelValueInfo.m_labelItem.m_eSidePanelItemType != SiESidePanelItemType.Default)
                {
                    // A create needs a non-Default item type, so a create with the Default type
                    // changes nothing. The adapter takes this row's selection list key, so the
                    // nested item's responses carry the same key as this row.
                    SiIListItemInfoAdapterViewModel siIListItemInfoAdapterViewModel = SiCListItemInfoAdapterViewModel.GetAdapterFor(labelValueInfo.m_labelItem);
                    siIListItemInfoAdapterViewModel.SelectionListKey = Adapter.SelectionListKey;
                    // The adapter chooses the concrete view model, which is updated with the same
                    // info before it is stored.
                    SiCSidePanelItemViewModel siCSidePanelItemViewModel = siIListItemInfoAdapterViewModel.GetSidePanelItemVM();
                    siCSidePanelItemViewModel.Update(labelValueInfo.m_labelItem);
                    SetCurrentValue(LabelItemProperty, siCSidePanelItemViewModel);
                }
                //update
                else if (labelValueInfo.m_labelItem.eMsgAction == SiEMessageAction.eUpdate)
                {
                    // An update reuses the current LabelItem, which must exist from an earlier
                    // create; the same instance is then stored again.
                    SiCSidePanelItemViewModel siCSidePanelItemViewModel = this.LabelItem;
                    siCSidePanelItemViewModel.Update(labelValueInfo.m_labelItem);
                    SetCurrentValue(LabelItemProperty, siCSidePanelItemViewModel);
                }
                //remove
                else if (labelValueInfo.m_labelItem.eMsgAction == SiEMessageAction.eRemove)
                {
                    // A remove only clears the property and calls nothing on the old nested view
                    // model.
                    SetCurrentValue(LabelItemProperty, null);
                }
            }

            //handle valueItem
            if (labelValueInfo.m_valueItem != null && labelValueInfo.m_valueItem.eMsgAction != SiEMessageAction.eNoAction)
            {
                //create
                if (labelValueInfo.m_valueItem.eMsgAction == SiEMessageAction.eCreate && labelValueInfo.m_valueItem.m_eSidePanelItemType != SiESidePanelItemType.Default)
                {
                    // The value column gets the same create, update and remove handling as the
                    // label item.
                    SiIListItemInfoAdapterViewModel siIListItemInfoAdapterViewModel = SiCListItemInfoAdapterViewModel.GetAdapterFor(labelValueInfo.m_valueItem);
                    siIListItemInfoAdapterViewModel.SelectionListKey = Adapter.SelectionListKey;
                    SiCSidePanelItemViewModel siCSidePanelItemViewModel = siIListItemInfoAdapterViewModel.GetSidePanelItemVM();
                    siCSidePanelItemViewModel.Update(labelValueInfo.m_valueItem);
                    SetCurrentValue(ValueItemProperty, siCSidePanelItemViewModel);
                }
                //update
                else if (labelValueInfo.m_valueItem.eMsgAction == SiEMessageAction.eUpdate)
                {
                    // Relies on an earlier create having set ValueItem.
                    SiCSidePanelItemViewModel siCSidePanelItemViewModel = this.ValueItem;
                    siCSidePanelItemViewModel.Update(labelValueInfo.m_valueItem);
                    SetCurrentValue(ValueItemProperty, siCSidePanelItemViewModel);
                }
                //remove
                else if (labelValueInfo.m_valueItem.eMsgAction == SiEMessageAction.eRemove)
                {
                    SetCurrentValue(ValueItemProperty, null);
                }
            }

        }
        #endregion

        #region Constructor

        /// <summary>
        /// The constructor adds nothing; all content arrives through Update.
        /// </summary>
        public SiCLabelValueViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
	    {
	    }

        #endregion
        
	}
}
