/*
 * Chooses the container style for each legend row in a ListView from the row's legend type. WPF
 * calls SelectStyle once per item container. It finds the ListView that owns the container, maps
 * the view model's LegendType to a named style resource, and looks that resource up starting at
 * the ListView. Every style key used here must therefore be defined in the ListView's resource
 * scope or above it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCLegendStyleSelector : StyleSelector
    {
        #region StyleSelector

        /// <summary>
        /// Returns null, which leaves the container's default style in place, when the item is not
        /// a SiCLegendItemInfoViewModel or the container does not belong to a ListView.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style resultStyle = null;
            // ItemsControlFromItemContainer returns null when container is not the item container
            // of any ItemsControl, and the as cast also gives null when the owner is some other
            // ItemsControl.
            ListView parentListView = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
            SiCLegendItemInfoViewModel viewModel = item as SiCLegendItemInfoViewModel;
            if (viewModel != null && parentListView != null)
            {
                switch (viewModel.LegendType)
                {
                    case SiELegendType.eTextColor :
                        // TryFindResource searches upward from the ListView's resources to the
                        // application resources. It returns null instead of throwing when the key
                        // is missing, and as Style also gives null when the key names something
                        // that is not a Style.
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_ColorAndText") as Style;
                        break;
                    case SiELegendType.eImage :
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_Image") as Style;
                        break;
                    case SiELegendType.eImageAndText :
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_ImageAndText") as Style;
                        break;
                    case SiELegendType.eSeparator:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_Separator") as Style;
                        break;
                    case SiELegendType.eText :
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_Text") as Style;
                        break;
                    case SiELegendType.eTextAndValue :
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_TextAndValue") as Style;
                        break;
                    case SiELegendType.eToggleButtonAndText :
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_ToggleButtonAndText") as Style;
                        break;
                    case SiELegendType.eCheckBoxAndText:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_CheckBoxAndText") as Style;
                        break;
                    case SiELegendType.eColorBar:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_LegendColorBar") as Style;
                        break;
                    case SiELegendType.eHeader:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_Header") as Style;
                        break;
                    case SiELegendType.eShadeAnalysisFlag:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_ShadeAnalysisFlag") as Style;
                        break;
                    case SiELegendType.eToggleHeader:
                        resultStyle = parentListView.TryFindResource("ListViewItemStyle_ToggleHeader") as Style;
                        break;
                    // Any legend type without a case here throws, including an enum value added
                    // later, so a new type needs both a case and a matching style resource.
                    default :
                        throw new NotSupportedException(String.Format("Legendtype {0} not supported!", viewModel.LegendType));
                }
            }
            return resultStyle;
        }

        #endregion StyleSelector
    }
}
