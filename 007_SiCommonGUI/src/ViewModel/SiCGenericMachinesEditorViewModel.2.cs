/*
 * Builds the generic-machines master/detail editor. The master pane lists machines and the detail
 * pane shows the selected machine's properties; the base class creates each pane through the two
 * factory overrides. Up and Down move the current detail property only while no selected machine
 * item and no filter text has keyboard focus. Otherwise Return, Enter, Escape and Tab request a
 * focus switch, and Escape first aborts the selected item's text edit. The window title is
 * translated once, on the first non-null update that finds it empty.
 */
using VelleVan.Consts;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace SiCommonGUI.ViewModel
{
  /// <summary>
  ///  Editor viewmodel for Configurator application.
  /// </summary>
  /// <remarks>
  ///  Provides a Master/Detail editor for Configurator application to edit generic machines.
  ///  Left ViewModel: SiCMachineEditorViewModel
  ///  Right ViewModel: SiCMachinePropertyEditorViewModel
  /// </remarks>
  /// <seealso cref="SiCommonGUI.ViewModel.SiCMasterDetailEditorViewModel{T}" />
  public class SiCGenericMachinesEditorViewModel : SiCMasterDetailEditorViewModel<SiSConfigGenericMachinesInfo>
  {
    #region Constructor

    public SiCGenericMachinesEditorViewModel()
      : base()
    {
      // Both panes stay expanded, and the user cannot collapse either of them.
      this.IsMasterCollapsible = false;
      this.IsDetailCollapsible = false;
    }

    #endregion //Constructor

    #region SiCMasterDetailEditorViewModel overrides

    protected override SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo> GetMasterControlDataContext()
    {
      return new SiCMachineEditorViewModel();
    }

    protected override SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo> GetDetailControlDataContext()
    {
      return new SiCMachinePropertyEditorViewModel();
    }

    protected override void OnPreviewKeyDown(KeyEventArgs args)
    {
      SiCMachineEditorViewModel machineEditor = CurrentMasterControlDataContext as SiCMachineEditorViewModel;
      SiCMachinePropertyEditorViewModel machinePropertyEditor = CurrentDetailControlDataContext as SiCMachinePropertyEditorViewModel;

      // Up and Down are marked handled only in this branch; when a master item or the filter text
      // is focused they are left to that control's own handling.
      if (args != null && machineEditor.IsItemKeyboardFocused() == false)
      {
        if (args.Key == Key.Down)
        {
          machinePropertyEditor.MoveCurrentToNext();
          args.Handled = true;
        }
        else if (args.Key == Key.Up)
        {
          machinePropertyEditor.MoveCurrentToPrevious();
          args.Handled = true;
        }
      }
      else
      {
        // Handled stays false for these keys, so the focused control still processes the key after
        // the focus switch is requested.
        if (args.Key == Key.Return || args.Key == Key.Enter)
        {
          SetFocusSwitch = true;
          return;
        }
        else if (args.Key == Key.Escape)
        {
          machineEditor.AbortItemEdit();
          SetFocusSwitch = true;
          return;
        }
        else if (args.Key == Key.Tab)
        {
          SetFocusSwitch = true;
          return;
        }
      }
    }

    #endregion //SiCMasterDetailEditorViewModel overrides

    #region SiCViewModelBase overrides

    protected override void OnUpdate(SiSConfigGenericMachinesInfo updateValue)
    {
      base.OnUpdate(updateValue);

      //Initialization
      if (updateValue != null && String.IsNullOrEmpty(Title))
      {
        Object header = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_GenericMachinesHeader", String.Empty);
        if (header != null)
        {
          Title = header.ToString();
        }
      }
    }

    #endregion //SiCViewModelBase overrides
  }
}
