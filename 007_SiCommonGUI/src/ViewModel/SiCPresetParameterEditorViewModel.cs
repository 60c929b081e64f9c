/*
 * Pairs the preset list as master with the parameter editor as detail, and routes keyboard input
 * between them. When neither the preset filter box nor a selected preset has focus, preview key
 * presses drive the parameter list: arrows move or are swallowed, Space toggles, Tab and Enter
 * move focus, and other keys go to a slider's text box. Otherwise Enter, Escape and Tab request a
 * focus switch. Each update also sets the title, header image and master visibility for the
 * parameter group.
 */
using VelleVan.Consts;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Input;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// Combines the preset list and the parameter editor.
    /// </summary>
    public class SiCPresetParameterEditorViewModel : SiCMasterDetailEditorViewModel<SiSParameterSetDTOInfo>
    {
        #region >> Constructor

        /// <summary>
        /// The detail (parameter) side cannot be collapsed. Only the master side may be, and that
        /// is set per update.
        /// </summary>
        public SiCPresetParameterEditorViewModel()
        {
            IsDetailCollapsible = false;
        }

        #endregion // Constructor

        #region >> Methods

        #region InvalidateIsMasterCollapsible

        /// <summary>
        /// The preset list becomes collapsible only in selection mode. A null update or any other
        /// mode makes it fixed.
        /// </summary>
        private void InvalidateIsMasterCollapsible(SiSParameterSetDTOInfo updateValue)
        {
            if (updateValue != null && updateValue.m_bIsSelectionModeEnabled == true)
            {
                this.IsMasterCollapsible = true;
            }
            else
            {
                this.IsMasterCollapsible = false;
            }
        }

        #endregion // InvalidateIsMasterCollapsible

        #endregion // Methods

        #region Overrides

        /// <summary>
        /// The base creates the master from this, and OnPreviewKeyDown casts
        /// CurrentMasterControlDataContext back to SiCPresetEditorViewModel.
        /// </summary>
        protected override SiCMasterDetailControlViewModel<SiSParameterSetDTOInfo> GetMasterControlDataContext()
        {
            return new SiCPresetEditorViewModel();
        }

        protected override SiCMasterDetailControlViewModel<SiSParameterSetDTOInfo> GetDetailControlDataContext()
        {
            return new SiCParameterEditorViewModel();
        }

        #region KeyDown

        /// <summary>
        /// Runs in the preview phase, so keys marked Handled here do not reach the focused control.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs args)
        {
            var presetCtrl = this.CurrentMasterControlDataContext as SiCPresetEditorViewModel;
            var paramCtrl = this.CurrentDetailControlDataContext as SiCParameterEditorViewModel;

            // While no preset item or filter box has focus, keys act on the parameter list.
            if (args != null && !presetCtrl.IsItemKeyboardFocused())
            {
                #region ArrowDown

                // Moves to the next parameter and requests a focus switch unless the new current
                // item is a slider whose banner is checked. That slider keeps focus so it can take
                // the arrow keys.
                if (args.Key == Key.Down)
                {
                    paramCtrl.MoveCurrentToNext();

                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;
                    var curItemSlider = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemSliderViewModel;

                    if (!curItem.IsBannerChecked || curItemSlider == null)
                    {
                        this.SetFocusSwitch = true;
                    }

                    // Marked handled so the list does not move a second time.
                    args.Handled = true;
                    return;
                }

                #endregion // ArrowDown

                #region ArrowUp

                else if (args.Key == Key.Up)
                {
                    paramCtrl.MoveCurrentToPrevious();

                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;
                    var curItemSlider = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemSliderViewModel;

                    if (!curItem.IsBannerChecked || curItemSlider == null)
                    {
                        this.SetFocusSwitch = true;
                    }

                    args.Handled = true;
                    return;
                }

                #endregion // ArrowUp

                #region Space

                else if (args.Key == Key.Space)
                {
                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;
                    // Ctrl+Space flips the banner of an item whose banner is visible and enabled.
                    // If a slider's banner becomes checked, slider focus is queued at Input
                    // priority so it runs after this key event finishes.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        if (curItem != null && curItem.IsBannerVisible)
                        {
                            if (curItem.IsBannerEnabled)
                            {
                                var itemSlider = curItem as SiCParameterEditorItemSliderViewModel;

                                curItem.IsBannerChecked = !curItem.IsBannerChecked;

                                if (itemSlider != null && curItem.IsBannerChecked)
                                {
                                    this.Dispatcher.BeginInvoke(new Action(() => itemSlider.SetSliderFocus()),
                                      System.Windows.Threading.DispatcherPriority.Input);
                                }

                                args.Handled = true;
                                return;
                            }
                        }
                    }
                    else if (curItem is SiCParameterEditorItemCheckBoxViewModel)
                    {
                        var itemToggle = curItem as SiCParameterEditorItemCheckBoxViewModel;

                        // Plain Space toggles a checkbox item. For other items it is not handled
                        // and continues normally.
                        itemToggle.IsChecked = !itemToggle.IsChecked;

                        args.Handled = true;
                        return;
                    }
                }

                #endregion // Space

                #region Tab

                else if (args.Key == Key.Tab)
                {
                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;

                    if (curItem != null)
                    {
                        // Tab is always swallowed, and the current item, if any, decides what Tab
                        // does.
                        curItem.ExecuteTab();
                    }

                    args.Handled = true;
                    return;
                }

                #endregion // Tab

                #region Enter

                else if (args.Key == Key.Return || args.Key == Key.Return)
                {
                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;

                    if (curItem is SiCParameterEditorItemSliderViewModel)
                    {
                        var itemSlider = curItem as SiCParameterEditorItemSliderViewModel;
                        // When a slider's text box has focus, Enter moves focus to the slider and
                        // is swallowed. Otherwise Enter passes through.
                        if (itemSlider.IsTextKeyboardFocused())
                        {
                            itemSlider.SetSliderFocus();
                            args.Handled = true;
                            return;
                        }
                    }

                }

                #endregion // Enter

                #region ArrowLeftRight

                else if (args.Key == Key.Left || args.Key == Key.Right)
                {
                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemViewModel;

                    // As written, Left and Right reach the control only when the current item is a
                    // slider with its banner checked. In every other case they are swallowed.
                    if (curItem != null && !curItem.IsBannerChecked || !(curItem is SiCParameterEditorItemSliderViewModel))
                    {
                        args.Handled = true;
                        return;
                    }
                }

                #endregion // ArrowLeftRight

                else
                {
                    // Any other key on a slider item moves focus to its text box. Handled stays
                    // false, so the key still arrives there as typed input.
                    var curItem = paramCtrl.Items.View.CurrentItem as SiCParameterEditorItemSliderViewModel;

                    if (curItem != null)
                    {
                        if (!curItem.IsTextKeyboardFocused())
                        {
                            curItem.SetTextFocus();
                        }
                    }
                }
            }
            else
            {
                #region Enter

                // With focus in the preset list, Enter, Escape and Tab request a focus switch, and
                // Escape first aborts a preset rename in progress.
                if (args.Key == Key.Return || args.Key == Key.Return)
                {
                    this.SetFocusSwitch = true;
                }

                #endregion // Enter

                #region Escape

                else if (args.Key == Key.Escape)
                {
                    presetCtrl.AbortItemEdit();
                    this.SetFocusSwitch = true;
                }

                #endregion // Escape

                else if (args.Key == Key.Tab)
                {
                    SetFocusSwitch = true;
                }
            }
        }

        #endregion // KeyDown

        /// <summary>
        /// Runs the base update first, then sets the collapse state, title, image and master flags
        /// from the message.
        /// </summary>
        protected override void OnUpdate(SiSParameterSetDTOInfo updateValue)
        {
            base.OnUpdate(updateValue);

            SiCLogger.LogWithLoggerName(SiELogLevel.Info, $"1.) SiCParameterEditorVM->{nameof(OnUpdate)}", SiCMessageMemberFormat.MemberToString(updateValue));

            InvalidateIsMasterCollapsible(updateValue);

            // Title, image and master flags are only touched when a parameter group is given. With
            // eNone the previous values stay.
            if (updateValue.m_eParameterGroupType != SiEParameterGroup.eNone)
            {
                // Resource keys are built from the group's enum name. For a group named X this
                // looks up "IDS_X_Title" and image "IDI_X80", falling back to "IDS_X" when the
                // title is missing or empty.
                var title = SiCLanguageManager.TranslateString($"IDS_{updateValue.m_eParameterGroupType}_Title");
                var headerImage = Helpers.SiCResourceHelper.FindImageSource($"IDI_{updateValue.m_eParameterGroupType}80");

                if (title == null || title.ToString() == "")
                {
                    title = SiCLanguageManager.TranslateString("IDS_" + updateValue.m_eParameterGroupType);
                }

                if (title != null)
                {
                    this.Title = title.ToString();
                }

                if (headerImage != null)
                {
                    this.HeaderImage = headerImage;
                }

                // Both nullable flags change their properties only when a value is present, so a
                // message without them keeps the current visibility and enabled state.
                if (updateValue.m_bShowPresets.HasValue)
                {
                    this.ShowMasters = (bool)updateValue.m_bShowPresets;
                }

                if (updateValue.m_tsIsMasterEnabled.HasValue)
                {
                    this.IsMasterEnabled = (bool)updateValue.m_tsIsMasterEnabled;
                }
            }
        }

        #endregion // Overrides
    }
}
