/*
 * Tool-aid item drawn as a button, checkbox or radio button. Each item info update stores the item
 * type and selection flag when present, paints the button icon for BUTTON items, then sets one
 * visual state from the stored type and selection. Only these three types have a state, so any
 * other stored type throws when the states are refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    class SiCIconPresenterButtonToolAidBaseButton : SiCIconPresenterButtonToolAidBase
    {
        /// <summary>
        /// Keeps its last known type when an update carries UNKNOWN.
        /// </summary>
        private SiEToolAidItemType _toolAidItemType;
        /// <summary>
        /// Keeps its last value when an update has no selection value.
        /// </summary>
        private bool _selected;

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateToolAidContentButton"; }
        }

        protected override void OnItemInfoChanged(VelleVan.Consts.SiSListItemInfoBase oldItemInfo, VelleVan.Consts.SiSListItemInfoBase newItemInfo )
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            if (newItemInfo == null)
            {
                return;
            }

            // Assumes a tool-aid info; another type makes info null and the next read throws.
            var info = newItemInfo as SiSToolAidItemInfo;

            if(info.m_eToolAidItemType != SiEToolAidItemType.UNKNOWN)
            {
                _toolAidItemType = info.m_eToolAidItemType;
            }

            if(info.isSelected.HasValue)
            {
                _selected = info.isSelected.Value;
            }

            if(info.m_eToolAidFunction != SiEToolAidFunction.UNKNOWN)
            {
                // Switches on the incoming type, not the stored one, so an update with an UNKNOWN
                // type paints nothing even when the stored type is BUTTON.
                switch (info.m_eToolAidItemType)
                {
                    case SiEToolAidItemType.BUTTON:
                        {
                            // The brush key is "IDI_SidePanel_" plus the function name, such as
                            // "IDI_SidePanel_infoSI"; a missing brush keeps the current fill.
                            var stylebrush = Application.Current.TryFindResource("IDI_SidePanel_" + info.m_eToolAidFunction) as Brush;
                            Rectangle rectIcon = (Rectangle)IconPresenter.Template.FindName("button", IconPresenter);

                            // A missing "button" element returns before the visual states are
                            // refreshed.
                            if (rectIcon == null)
                                return;

                            if (stylebrush != null)
                            {
                                rectIcon.Fill = stylebrush;
                            }
                        }
                        break;
                    case SiEToolAidItemType.CHECKBOX:
                        break;
                    case SiEToolAidItemType.RADIOBUTTON:
                        break;
                    case SiEToolAidItemType.SLIDER:
                        break;
                    case SiEToolAidItemType.UNKNOWN:
                        break;
                    case SiEToolAidItemType.GROUPBOX:
                        break;
                    case SiEToolAidItemType.SCROLLBOX:
                        break;
                    case SiEToolAidItemType.TEXTLABEL:
                        break;
                    case SiEToolAidItemType.TEXTBOX:
                        break;
                    default:
                        break;
                }

               
            }

            UpdateVisualStates(true);
        }

        /// <summary>
        /// Replaces the base states entirely, because base is not called. For example, CHECKBOX
        /// with _selected true gives "CheckBoxChecked", and RADIOBUTTON with _selected false gives
        /// "RadioButtonOff".
        /// </summary>
        protected override void UpdateVisualStates(bool useTransitions)
        {
            string itemTypeState;
            switch (_toolAidItemType)
            {
                case SiEToolAidItemType.BUTTON:
                    itemTypeState = "Button";
                    break;
                case SiEToolAidItemType.CHECKBOX:
                    itemTypeState = _selected ? "CheckBoxChecked" : "CheckBoxUnchecked";
                    break;
                case SiEToolAidItemType.RADIOBUTTON:
                    itemTypeState = _selected ? "RadioButtonOn" : "RadioButtonOff";
                    break;
                default:
                    // Any other stored type, such as SLIDER or TEXTLABEL, throws
                    // NotSupportedException.
                    throw new System.NotSupportedException();
            }
            VisualStateManager.GoToState(IconPresenter, itemTypeState, useTransitions);

        }
    }
}
