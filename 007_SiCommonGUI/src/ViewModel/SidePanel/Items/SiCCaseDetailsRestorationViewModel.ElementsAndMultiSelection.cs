/*
 * Handles part of a restoration side-panel item: it decides whether the restoration counts as a
 * model restoration and whether its elements are shown, and reacts to clicks by toggling expansion
 * and requesting selection. It also rebuilds the connector design mode choices, matches the
 * selected mode, and cleans up element view models removed from the element collection.
 * Multi-selection is batched: SetMultiSelected only records a value, and
 * HandleMultiSelectionFinished later sends one response based on it.
 */
using VelleVan.Common;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.Data;
using FenraNo.Manager;
using FenraNo.CustomControls.ToothSelector.Comparer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
  public partial class SiCCaseDetailsRestorationViewModel : SiCSidePanelItemViewModel, SiIMultiSelectableItem
  {
    public static readonly DependencyProperty IsDockbarIconProperty = DependencyProperty.Register("IsDockbarIcon", typeof(bool), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(false));

    public bool IsModelRestoration
    {
      get
      {
        if (_restorationElements != null && _restorationElements.Count > 0)
        {
          // Every element needs a non-null type equal to eRT_Model. For example, three elements
          // with one null type give false, and an empty or null list also gives false.
          return _restorationElements.All(elem => elem.RestorationType != null && elem.RestorationType.Value == EInterfaceRestorationType.eRT_Model);
        }

        return false;
      }
    }

    public bool AreRestorationElementsVisible
    {
      // A model restoration shows its elements only when it has more than one element. Bridge and
      // guide restorations always show them.
      get{ return IsBridgeRestoration || (IsModelRestoration && HasMultipleRestorationElements) || IsGuide;}
    }

    private void ExecuteClickCommand(object obj)
    {
      if (AreRestorationElementsVisible)
      {
        IsExpanded = !IsExpanded;
      }

      var args = new SiCHandledEventArgs();
      OnSelectionRequested(args);
      // Selection is sent only if no handler marked the request handled and the adapter is not
      // already checked. A null IsChecked counts as unchecked.
      if (!args.Handled && Adapter.IsChecked != true)
      {
        SendResponse(SiEManipulationMode.None, isSelected: true);
      }
    }

    private void UpdateAvailableConnectorDesignModes(IList<EInterfaceRestorationDesignMode> availableConnectorDesignModes)
    {
      // A null or empty input leaves the current list and its notification untouched.
      if (availableConnectorDesignModes != null && availableConnectorDesignModes.Count > 0)
      {
        AvailableConnectorDesignModes = new List<SiCDesignModeViewModel>();

        foreach (EInterfaceRestorationDesignMode availableConnectorDesignMode in availableConnectorDesignModes)
        {
          _availableConnectorDesignModes.Add(new SiCDesignModeViewModel(availableConnectorDesignMode));
        }
        OnPropertyChanged(nameof(AvailableConnectorDesignModes));
      }
    }

    private void UpdateSelectedConnectorDesignMode()
    {
      if (ConnectorDesignMode != null)
      {
        // Takes the first available mode whose Value equals the current one, or null when none
        // matches.
        SelectedConnectorDesignMode =
          AvailableConnectorDesignModes
            .Where(designMode => object.Equals(designMode.Value, ConnectorDesignMode.Value))
            .FirstOrDefault();
      }
      else
      {
        SelectedConnectorDesignMode = null;
      }
    }

    private static SiCSmartiesComparer _smartiesComparer;

    void _restorationElements_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      var oldItems = e.OldItems;
      if (oldItems != null)
      {
        foreach (var elem in oldItems.OfType<SiCCaseDetailsRestorationElementViewModel>())
        {
          // Only removed items need handling; each one is cleaned up as it leaves the collection.
          elem.Cleanup();
        }
      }
    }
    #region "FenraNo.Collections.SiIMultiSelectableItem"
    /// <summary>
    /// This only records the requested value. One MultiSelect is sent for the whole batch in
    /// HandleMultiSelectionFinished.
    /// </summary>
    void SiIMultiSelectableItem.SetMultiSelected(bool isSelected)
    {
      _requestedMultiSelectionValue = isSelected;
      // Do not send anything here; as this method is invoked for every item in selection
      // sending a response would be inefficient
    }

    void SiIMultiSelectableItem.HandleMultiSelectionFinished()
    {
      _currentlyApplyingMultiSelection = false;

      // A response also goes out when nothing was requested but some element has pending changes.
      if (_requestedMultiSelectionValue != null || _restorationElements.Any(elemVM => elemVM.HasChanges))
      {
        SendResponse(SiEManipulationMode.MultiSelect);
      }

      // Resetting the value keeps one batch's request from carrying into the next.
      _requestedMultiSelectionValue = null;
    }

    #endregion
  }
}
