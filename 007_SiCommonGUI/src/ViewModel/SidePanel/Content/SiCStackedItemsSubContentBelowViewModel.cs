/*
 * Adds nothing to the stacked side-panel item view model: its constructor forwards the selection
 * list key to the base, and all grouping and behaviour come from the base class unchanged.
 */
using SiCommonGUI.ViewModel.SidePanel.Items;
using VelleVan.Consts;

using System.ServiceModel.Configuration;
using System.Windows;

using Newtonsoft.Json;


namespace SiCommonGUI.ViewModel.SidePanel.Content
{
    public class SiCStackedItemsSubContentBelowViewModel : SiCStackedItemsViewModel
    {
        //******************************************************************************
        // constructor
        //******************************************************************************
        public SiCStackedItemsSubContentBelowViewModel(SiCSelectionListKey selectionListKey)
            : base(selectionListKey)
        {

        }

    }
}
