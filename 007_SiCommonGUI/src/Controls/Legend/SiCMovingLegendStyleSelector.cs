/*
 * Chooses the ListViewItem style for each legend row from the row's LegendType, looking it up by
 * resource key from the owning ListView upward. Items must be SiCSelectionListItemAutoModel rows.
 * A container outside a ListView, a type that fails to parse or a missing resource all give a null
 * style. A parsed type with no matching case throws NotSupportedException.
 */
using System;
using VelleVan.Consts;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCMovingLegendStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style style = null;
            // ItemsControlFromItemContainer returns the control that generated the container. If
            // that is not a ListView, no resources are searched and null is returned.
            ListView listView = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
            if (item != null && listView != null)
            {
                IDictionary<string, Object> itemData = ((SiCSelectionListItemAutoModel)item).Data;
                SiEMovingLegendType type;
                // The type goes through ToString and Enum.TryParse, so it may be stored as the
                // enum, its name or its number. A value that fails to parse leaves the style null.
                if (System.Enum.TryParse(itemData["LegendType"].ToString(), out type))
                {
                    switch (type)
                    {
                        case SiEMovingLegendType.SI_EML_COLOR_AND_TEXT:
                            {
                                // TryFindResource returns null for an unknown key, and the as cast
                                // also turns a resource of another type into null.
                                style = listView.TryFindResource("ListViewItemStyle_ColorAndText") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_IMAGE:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_Image") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_IMAGE_AND_TEXT:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_ImageAndText") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_SEPARATOR:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_Separator") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_TEXT:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_Text") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_TEXT_AND_VALUE:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_TextAndValue") as Style;
                                break;
                            }
                        case SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO:
                            {
                                style = listView.TryFindResource("ListViewItemStyle_ToggleButtonAndText") as Style;
                                break;
                            }
                        // Reached for parsed values outside the seven handled types, such as a
                        // numeric string like "99" that names no enum member.
                        default:
                            {
                                throw new NotSupportedException(string.Format("Legendtype {0} not supported!", type));
                            }                       
                    }
                }                
            }

            return style;
        }
       
    }
}
