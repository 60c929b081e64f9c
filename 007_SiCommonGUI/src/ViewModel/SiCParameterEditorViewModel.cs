/*
 * Builds and maintains the parameter editor's list of item view models from incoming parameter
 * sets. OnUpdate reads each parameter message. It creates a control-specific item for add/modify
 * messages. For any other action it finds the matching items and removes or updates them. The
 * items are shown through a filtered, grouped view: the filter hides entries whose IsVisible is
 * false, and the grouping uses each item's GroupID. Items are matched by the pair of parameter
 * group and parameter enum in both the lookup helper and the update loop.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorViewModel : SiCMasterDetailControlViewModel<SiSParameterSetDTOInfo>
    {
        #region ctor
        public SiCParameterEditorViewModel()
        {
            // The item count is turned off for this editor, and the bottom header separator is
            // shown only under the eMagic control style.
            ShowItemsCount = false;
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.eMagic)
            {
                ShowBottomHeaderSeparator = true;
            }
        }
        #endregion ctor
        #region private functions
        /// <summary>
        /// Does a linear scan of ItemsVM and returns the first item whose original value has the
        /// same group and parameter, or null if none matches.
        /// </summary>
        private SiCParameterEditorItemViewModel GetParameterViewerItem(SiEParameterGroup group, SiEConfigParameters parameter)
        {
            SiCParameterEditorItemViewModel tempItem = null;
            foreach (SiCParameterEditorItemViewModel item in ItemsVM)
            {
                if (item.OriginalValue.m_eParamterGroup == group && item.OriginalValue.m_eParameters == parameter)
                {
                    tempItem = item;
                    break;
                }
            }
            return tempItem;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Make Filter Used 
        /// </summary>
        protected override Predicate<object> GetItemsFilter()
        {
            // The filter keeps only entries that are SiCParameterEditorItemViewModel instances
            // with IsVisible exactly true, so objects of any other type are hidden too.
            return IsItemVisible;
        }
        /// <summary>
        /// Checking a Filter
        /// </summary>
        private bool IsItemVisible(object item)
        {
            SiCParameterEditorItemViewModel vm = item as SiCParameterEditorItemViewModel;
            return (vm != null) && (vm.IsVisible == true);
        }

        /// <summary>
        /// Filter Property Getting Method
        /// </summary>
        protected override string GetFilterProperty()
        {
            // Names IsVisible as the property the filter depends on, matching the test in
            // IsItemVisible.
            return "IsVisible";
        }

        /// <summary>
        /// Group Description Settling Method
        /// </summary>
        protected override void SetGroupDescription()
        {
            // The grouping is added only when none exists yet, so repeated calls do not stack
            // duplicate GroupID groupings.
            if (Items != null && Items.GroupDescriptions != null && Items.GroupDescriptions.Count == 0)
            {
                PropertyGroupDescription branchValue = new PropertyGroupDescription("GroupID");
                Items.GroupDescriptions.Add(branchValue);
            }
        }
        /// <summary>
        /// Gets Called if the model should be updated (before it is assigned).
        /// </summary>
        protected override void OnUpdate(SiSParameterSetDTOInfo updateValue)
        {
            // An update without a parameter list skips all item handling but still reaches the
            // base call at the end.
            if (updateValue != null && updateValue.m_Parameters != null)
            {
                // The header is set only while it is still empty. It starts as the translated
                // default, and it is replaced by the set name when a name is given and presets are
                // not shown.
                if (string.IsNullOrEmpty(Header))
                {
                    object temp = SiCLanguageManager.TranslateString("IDS_ParameterHeader");
                    if (temp != null)
                    {
                        Header = temp.ToString();
                    }
                    if (updateValue.m_ParamSetName != null && updateValue.m_ParamSetName.Length > 0)
                    {
                        if (updateValue.m_bShowPresets == false)
                        {
                            Header = updateValue.m_ParamSetName;
                        }
                    }
                }
                // Parameters are handled in list order, so a remove that comes after an add for
                // the same parameter in one message removes the item that was just added.
                foreach (SiSConfigParametersInfo parameter in updateValue.m_Parameters)
                {
                    // Add/modify always creates a new item. It does not look for an existing one.
                    if (parameter.eMsgAction == SiEMessageAction.eAddModify)
                    {
                        SiCParameterEditorItemViewModel vm = null;
                        // The control type selects the item class: the three slider types share
                        // one class, and the two list types share another. eUndefined and unknown
                        // types produce no item.
                        switch (parameter.m_eControlType)
                        {
                            case SiEParameterControlType.eCheckbox:
                                vm = new SiCParameterEditorItemCheckBoxViewModel(parameter);
                                break;
                            case SiEParameterControlType.eLinearSlider:
                            case SiEParameterControlType.eLogarithmicSlider:
                            case SiEParameterControlType.eIntegerSlider:
                                vm = new SiCParameterEditorItemSliderViewModel(parameter);
                                break;
                            case SiEParameterControlType.ePermanentList:
                            case SiEParameterControlType.eDynamicList:
                                vm = new SiCParameterEditorItemListBoxViewModel(parameter);
                                break;
                            case SiEParameterControlType.eDynamicItemBox:
                                vm = new SiCParameterEditorListViewModel(parameter);
                                break;
                            case SiEParameterControlType.eUndefined:
                                //ignore
                                break;
                            default:
                                break;
                        }
                        if (vm != null)
                        {
                            ItemsVM.Add(vm);
                        }
                    }
                    else
                    {
                        // Walks backwards so that RemoveAt does not shift the indexes still to be
                        // visited.
                        for (int i = ItemsVM.Count - 1; i >= 0; i--)
                        {
                            SiCParameterEditorItemViewModel vm = ItemsVM[i] as SiCParameterEditorItemViewModel;
                            if (vm.OriginalValue.m_eParamterGroup == parameter.m_eParamterGroup && vm.OriginalValue.m_eParameters == parameter.m_eParameters)
                            {
                                if (parameter.eMsgAction == SiEMessageAction.eRemove)
                                {
                                    ItemsVM.RemoveAt(i);
                                    // A remove deletes only the last matching item in the list. An
                                    // update keeps looping and updates every matching item.
                                    break;
                                }
                                else //update only
                                {
                                    bool bDone = false;
                                    SiCParameterEditorItemSliderViewModel slider = vm as SiCParameterEditorItemSliderViewModel;
                                    // A slider the user has selected is never clamped here, so a
                                    // drag in progress is not overridden by incoming values.
                                    if (slider != null && slider.IsSelected == false) //Do not trigger manual slider change.
                                    {
                                        var items = slider.GetCurrentItemCollection();
                                        if (items != null && items.Count > 0)
                                        {
                                            // A value is clamped only when it lies past a bound by
                                            // more than SmallChange. Example: Maximum 100,
                                            // SmallChange 1 and incoming 102 means 102 is above
                                            // 100 and the gap of 2 is more than 1, so the value
                                            // becomes 100, is sent back through SendCurrentState,
                                            // and the normal update is skipped. An incoming 100.5
                                            // leaves a gap of 0.5, so it falls through to Update.
                                            if (items[0].Maximum < parameter.m_rangeInfo.m_dValue && (parameter.m_rangeInfo.m_dValue - items[0].Maximum) > items[0].SmallChange)
                                            {
                                                parameter.m_rangeInfo.m_dValue = items[0].Maximum;
                                                slider.SendCurrentState(parameter.m_rangeInfo);
                                                bDone = true;
                                            }
                                            else if (items[0].Minimum > parameter.m_rangeInfo.m_dValue && (items[0].Minimum - parameter.m_rangeInfo.m_dValue) > items[0].SmallChange)
                                            {
                                                parameter.m_rangeInfo.m_dValue = items[0].Minimum;
                                                slider.SendCurrentState(parameter.m_rangeInfo);


                                                bDone = true;
                                            }
                                        }
                                    }
                                    // This runs for every item that is not a clamped slider,
                                    // including non-slider items and sliders with no item
                                    // collection.
                                    if (!bDone)
                                    {
                                        vm.Update(parameter, true);
                                        vm.OnAfterUpdate();
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // The base class is called last, after the item list has been changed.
            base.OnUpdate(updateValue);
        }
        #endregion

    }
}
