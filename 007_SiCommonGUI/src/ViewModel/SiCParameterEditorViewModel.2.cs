/*
 * Maintains the master list of parameter editor items from parameter-set messages. OnUpdate sets
 * the header once, then handles each parameter according to its message action. Add creates an
 * item view model chosen by control type, and Remove deletes the last matching item in the list.
 * Any other action updates the matching items, except that an unselected slider receiving a value
 * beyond its range by more than one small step is clamped, and the clamped state is sent back
 * instead. Items are matched by parameter group and parameter identifier, grouped by GroupID and
 * filtered on IsVisible.
 */
using System.Windows.Data;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Collection;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// ParameterEditorViewModel
    /// </summary>
    public class SiCParameterEditorViewModel : SiCMasterDetailControlViewModel<SiSParameterSetDTOInfo>
    {
        #region ctor/dtor
        /// <summary>
        /// Constructor
        /// </summary>
        public SiCParameterEditorViewModel()
        {
            // Hides the item count; the MTC control style also shows the separator under the
            // header.
            this.ShowItemsCount = false;

            if(SiCThemeSettings.CurrentControlStyle==EControlStyle.MTC)
                this.ShowBottomHeaderSeparator=true;
        }

        #endregion ctor/dtor

        #region methods

        /// <summary>
        /// Returns the first item whose original value has the given group and parameter, or null
        /// when none matches.
        /// </summary>
        private SiCParameterEditorItemViewModel GetParameterViewerItem(SiEParameterGroup group, SiEConfigParameters parameter)
        {
            SiCParameterEditorItemViewModel item = null;
            foreach (SiCParameterEditorItemViewModel itemIter in this.ItemsVM)
            {
                if ((itemIter.OriginalValue.m_eParamterGroup == group) &&
                    (itemIter.OriginalValue.m_eParameters == parameter))
                {
                    item = itemIter;
                    break;
                }
            }

            return item;
        }

        #endregion methods

        #region overrides

        /// <summary>
        /// Return the filter for item visibility
        /// </summary>
        /// <returns></returns>
        protected override Predicate<object> GetItemsFilter()
        {
            // Keeps only parameter editor item view models whose IsVisible is true; any other
            // object is filtered out.
            return this.IsItemVisible;
        }

        private bool IsItemVisible(object item)
        {
            SiCParameterEditorItemViewModel itemVM = item as SiCParameterEditorItemViewModel;
            return itemVM != null && itemVM.IsVisible;
        }

        /// <summary>
        /// Get the filter property
        /// </summary>
        /// <returns></returns>
        protected override string GetFilterProperty()
        {
            // Names the same property that IsItemVisible reads.
            return "IsVisible";
        }

        /// <summary>
        /// Set the correct group description
        /// </summary>
        protected override void SetGroupDescription()
        {
            if (this.Items != null )
            {
                // The GroupID grouping is added only while no group description exists, so
                // repeated calls do not add duplicate groupings.
                if(this.Items.GroupDescriptions != null
                    && this.Items.GroupDescriptions.Count == 0)
                {
                    this.Items.GroupDescriptions.Add(new PropertyGroupDescription("GroupID"));
                }
            }
            
        }

        /// <summary>
        /// OnUpdate message
        /// </summary>
        protected override void OnUpdate(SiSParameterSetDTOInfo updateValue)
        {
            if (updateValue != null)
            {
                if (updateValue.m_Parameters != null)
                {
                    // The header is set only while it is still empty, so later messages do not
                    // change it.
                    if (string.IsNullOrEmpty(this.Header))
                    {
                        object customizedCustomHeader = SiCLanguageManager.TranslateString("IDS_ParameterHeader");
                        if (customizedCustomHeader != null)
                        {
                            this.Header = customizedCustomHeader.ToString();
                        }
                        
                        // A non-empty parameter set name replaces the translated default header,
                        // but only when presets are not shown.
                        if(updateValue.m_ParamSetName != null
                            && updateValue.m_ParamSetName.Length > 0
                            && updateValue.m_bShowPresets==false)
                        {
                            this.Header = updateValue.m_ParamSetName;
                        }
                    }
                    foreach (var param in updateValue.m_Parameters)
                    {
                        // Add creates a new item; every other action looks for existing items with
                        // the same group and parameter.
                        if (param.eMsgAction == SiEMessageAction.Add)
                        {
                           	SiCParameterEditorItemViewModel newVM = null;
                            // Button uses the check box item, Slider and Slider3 the slider item,
                            // Slider2 and Slider5 the list box item, and SelectionList the list
                            // item; any other control type creates nothing and is skipped by the
                            // null check below.
                            switch (param.m_eControlType)
                            {
                                case SiEParameterControlType.Button:
                                    {
                                        newVM = new SiCParameterEditorItemCheckBoxViewModel(param);
                                    } break;
                                case SiEParameterControlType.Slider:
                                    {
                                        newVM = new SiCParameterEditorItemSliderViewModel(param);
                                        break;
                                    }
                                case SiEParameterControlType.Slider3:
                                    {
                                        newVM = new SiCParameterEditorItemSliderViewModel(param);
                                        break;
                                    }
                                case SiEParameterControlType.Slider2:
                                    {
                                        newVM = new SiCParameterEditorItemListBoxViewModel(param);
                                        break;
                                    }
                                case SiEParameterControlType.Slider5:
                                    {
                                        newVM = new SiCParameterEditorItemListBoxViewModel(param);
                                        break;
                                    }
                                case SiEParameterControlType.SelectionList:
                                    {
                                        newVM = new SiCParameterEditorListViewModel(param);
                                        break;
                                    }
                            }
                            if (newVM != null)
                            {
                                this.ItemsVM.Add(newVM);
                            }
                        }
                        else
                        {
                            var itemsCount = this.ItemsVM.Count;
                            // Walks backwards so that RemoveAt does not shift the indices still to
                            // be visited.
                            for (int i = itemsCount - 1; i >= 0; i-- )
                            {
                                var item = this.ItemsVM[i] as SiCParameterEditorItemViewModel;
                                if (item.OriginalValue.m_eParamterGroup == param.m_eParamterGroup &&
                                    item.OriginalValue.m_eParameters == param.m_eParameters)
                                {
                                    if (param.eMsgAction == SiEMessageAction.Remove)
                                    {
                                        this.ItemsVM.RemoveAt(i);
                                        // Remove deletes only the last matching item in the list,
                                        // while updates continue through all matching items.
                                        break;
                                    }
                                    else
                                    {
                                        bool denyUpdate = false;
                                        SiCParameterEditorItemSliderViewModel itemSlider = item as SiCParameterEditorItemSliderViewModel;
                                        // The range check applies only to sliders that are not
                                        // selected; the first entry of the slider's current
                                        // collection supplies Minimum, Maximum and SmallChange.
                                        if (itemSlider != null
                                            && !itemSlider.IsSelected)
                                        {
                                            SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel> currentPropCollection =
                                                          itemSlider.GetCurrentItemCollection();
                                            if (currentPropCollection != null
                                                && currentPropCollection.Count > 0)
                                            {
                                                // Example: with Maximum 100 and SmallChange 1, an
                                                // incoming value of 105 is 5 over the maximum, so it
                                                // is set to 100, sent back through SendCurrentState,
                                                // and the update is skipped; a value of 100.5 is
                                                // only 0.5 over and is applied unchanged.
                                                if (currentPropCollection[0].Maximum < param.m_rangeInfo.m_dValue
                                                    && param.m_rangeInfo.m_dValue - currentPropCollection[0].Maximum >
                                                        (double)currentPropCollection[0].SmallChange)
                                                {
                                                    // Overwrites the value inside the incoming message
                                                    // itself before sending it back.
                                                    param.m_rangeInfo.m_dValue = currentPropCollection[0].Maximum;

                                                    itemSlider.SendCurrentState(param.m_rangeInfo);

                                                    denyUpdate = true;
                                                }
                                                else if (currentPropCollection[0].Minimum > param.m_rangeInfo.m_dValue
                                                    && currentPropCollection[0].Minimum - param.m_rangeInfo.m_dValue >
                                                        (double)currentPropCollection[0].SmallChange)
                                                {
                                                    // The same clamping on the low side: with Minimum 0
                                                    // and SmallChange 1, an incoming value of -3 becomes
                                                    // 0.
                                                    param.m_rangeInfo.m_dValue = currentPropCollection[0].Minimum;
                                                    
                                                    itemSlider.SendCurrentState(param.m_rangeInfo);

                                                    denyUpdate = true;
                                                }
                                            }
                                        }
                                        
                                        if (!denyUpdate)
                                        {
                                            // Items that pass the check are updated from the
                                            // message and then get their after-update step.
                                            item.Update(param, true);
                                            item.OnAfterUpdate();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The base class handles the message after the items have been changed.
            base.OnUpdate(updateValue);
        }


        #endregion overrides
    }
}
