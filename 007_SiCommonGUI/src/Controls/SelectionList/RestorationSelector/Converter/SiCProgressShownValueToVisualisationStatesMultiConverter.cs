/*
 * Chooses whether an item shows its restoration view or its mill progress view. If the key appears
 * in the given list of keys, with either bound in either slot, the result is mill progress. The
 * exception is when the selected step menu node's current step menu is visible and targets this
 * very key as an item container; then the restoration view wins. Wrong binding counts, mismatched
 * types and keys absent from the list all give Restoration.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using SiCommonGUI.Controls.StepMenu;
using FenraNo.ContextFx;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCProgressShownValueToVisualisationStatesMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return VisualisationStates.Restoration;
            }
            string key;
            IList<string> list;
            if (values[0] is string && values[1] is IList<string>)
            {
                key = (string)values[0];
                list = (IList<string>)values[1];
            }
            else if (values[1] is string && values[0] is IList<string>)
            {
                key = (string)values[1];
                list = (IList<string>)values[0];
            }
            else
            {
                return VisualisationStates.Restoration;
            }
            if (list.Contains(key))
            {
                // The step menu state comes from the shared context manager's "StepMenus" group. A
                // missing group, no selected node or no current step menu skips the check.
                var stepMenuGroup = SiCContextManager.Instance.Groups["StepMenus"] as SiCStepMenuContextGroup;
                var stepMenuModel = stepMenuGroup != null && stepMenuGroup.SelectedNode != null ? (stepMenuGroup.SelectedNode as SiCStepMenuContextNode).CurrentStepMenu : null;
                if (stepMenuModel != null && stepMenuModel.IsVisible)
                {
                    var key1 = (stepMenuModel.GuiElementKey as SiCStepMenuPositionKey).Key;
                    // For example, if key "A" is in the list and the visible step menu targets the
                    // item container with ID "A", Restoration is returned; for key "B" the result
                    // would be MillProgress.
                    if (key1.GetTarget() == SiEMenuTarget.eMT_StepMenu_ItemContainer && key1.GetTargetID() == key)
                        return VisualisationStates.Restoration;
                }
                return VisualisationStates.MillProgress;
            }
            return VisualisationStates.Restoration;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
