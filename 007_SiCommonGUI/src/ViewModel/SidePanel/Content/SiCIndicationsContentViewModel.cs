/*
 * Makes the stacked side-panel item view model build its groups as indications groups. Apart from
 * that group factory, it only forwards the selection list key to the base constructor and keeps no
 * state of its own.
 */
using SiCommonGUI.ViewModel.SidePanel.Items;
using VelleVan.Consts;

using System.ServiceModel.Configuration;
using System.Windows;

using Newtonsoft.Json;


namespace SiCommonGUI.ViewModel.SidePanel.Content
{
    public class SiCIndicationsContentViewModel : SiCStackedItemsViewModel
    {
        //******************************************************************************
        // constructor
        //******************************************************************************
        public SiCIndicationsContentViewModel(SiCSelectionListKey selectionListKey)
            : base(selectionListKey)
        {

        }

        //******************************************************************************
        // CreateGroupViewModel
        //******************************************************************************
        protected override SiCGroupViewModel CreateGroupViewModel(SiCSidePanelItemViewModel itemVM, string groupId)
        {
            // Each call creates a new group identified only by groupId, so the item view model
            // passed in has no effect on which group is built.
            return new SiCIndicationsGroupViewModel(groupId);
        }
    }
}
