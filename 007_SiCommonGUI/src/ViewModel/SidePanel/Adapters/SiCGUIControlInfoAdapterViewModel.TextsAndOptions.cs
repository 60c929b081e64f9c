/*
 * Supplies the translated header and hint texts, the checked state and option-list maintenance for
 * the GUI-control adapter. UpdateOptions applies add, update and delete messages to the option
 * item list, matching each message to an existing entry by adapter identity.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public partial class SiCGUIControlInfoAdapterViewModel
  {

    /// <summary>
    /// Looks up a key built by prefixing "IDS_": a header of "Margin" queries "IDS_Margin", with
    /// the raw text passed as the second argument.
    /// </summary>
    public override string Header => FenraNo.Manager.SiCLanguageManager.TranslateString($"IDS_{ItemInfo.m_sHeader}", $"{ItemInfo.m_sHeader}");

    public string Hint => FenraNo.Manager.SiCLanguageManager.TranslateString($"IDS_{ItemInfo.m_sDescription}", $"{ItemInfo.m_sDescription}");

    public override bool? IsChecked
    {
      get
      {
        // Only check-box and radio-button controls report the record's nullable selection; every
        // other control type uses the base result.
        if (ItemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.CheckBox || ItemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.RadioBtn)
        {
          return ItemInfo.isSelected;
        }

        return base.IsChecked;
      }
    }

    private void UpdateOptions(List<SiSGUIControlOptionInfo> optionsList, bool resetList)
    {
      // With resetList set, the list is emptied first, so every following Add builds a fresh
      // entry.
      if (resetList)
      {
        if (_controlOptionsList.Count > 0)
        {
          _controlOptionsList.Clear();
        }
      }

      foreach (var optionInfo in optionsList)
      {
        // Matching uses the adapter's identity test, so an entry is found whatever its display
        // state.
        var vm = _controlOptionsList?.FirstOrDefault(itemVM => itemVM.Adapter.DoesInfoMatch(optionInfo));
        switch (optionInfo.eMsgAction)
        {
          case SiEMessageAction.Add:
            // An Add for an option that already exists is ignored, which prevents duplicates.
            if (vm == null)
            {
              var adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(optionInfo);
              var itemVM = adapter.GetSidePanelItemVM();
              _controlOptionsList?.Add(itemVM);
            }
            break;
          case SiEMessageAction.Update:
            // Update and Delete messages with no matching entry do nothing. Other actions fall
            // through the switch unhandled.
            vm?.Update(optionInfo);
            break;
          case SiEMessageAction.Delete:
            if (vm != null)
            {
              _controlOptionsList?.Remove(vm);
            }
            break;
        }
      }
    }
  }
}
