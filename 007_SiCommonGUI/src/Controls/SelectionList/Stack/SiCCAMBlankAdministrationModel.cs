using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SiCAMManagedStructures;
using SiCommonGUI.Storage;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Singleton model of the blank administration: the blanks of the CAM server cache that are not
    /// archived, with their machine type, status, material class and date filters.
    /// </summary>
    public class SiCCAMBlankAdministrationModel : SiCCAMListModel<SiCCAMBlankInfoViewModel>
    {
        private static readonly SiCCAMBlankAdministrationModel _instance = new SiCCAMBlankAdministrationModel();

        private SiCCAMBlankAdministrationModel()
            : base(blank => blank.BlankGUID, blank => blank.GeneratedAt, blank => blank.DeviceType, blank => blank.IsSelected, (blank, isSelected) => blank.IsSelected = isSelected,
                   blank => blank.DisplayName + " " + blank.BlankName + " " + blank.LOTNumber + " " + blank.MaterialName + " " + blank.ManufacturerName,
                   blank => blank.ProductionState, Enum.GetValues(typeof(SiEProductionState)).Cast<SiEProductionState>().Where(state => state != SiEProductionState.eArchived))
        {
            SiCCAMServerCache.Instance.OnBlanksAdded += OnServerCacheChanged;
            SiCCAMServerCache.Instance.OnBlanksRemoved += OnServerCacheChanged;
            SiCCAMServerCache.Instance.OnBlanksUpdated += OnServerCacheChanged;
            InitializeCollections();
        }

        public static SiCCAMBlankAdministrationModel Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The control that shows the list, the one constructed last.
        /// </summary>
        public SiCCAMBlankAdministrationControl Control { get; set; }

        public Dictionary<SiEDeviceGroupType, ObservableCollection<bool>> MachineTypeFilters
        {
            get { return DeviceFilters; }
        }

        public void FillMachineTypeFilters()
        {
            FillDeviceFilters();
        }

        public void FilterByMachineType(SiEDeviceGroupType machineType, bool isChecked)
        {
            ApplyDeviceFilter(machineType, isChecked);
        }

        public void ResetMachineTypeFilter(bool value)
        {
            SelectAllDeviceFilters(value);
        }

        public void ResetStatusFilter(bool value)
        {
            SelectAllStatusFilters(value);
        }

        /// <summary>
        /// Builds the blanks again from the cache, so none keeps the selection or the marks of an
        /// earlier use.
        /// </summary>
        public void ResetBlankProperties()
        {
            DeselectAll();
            InitializeCollections();
        }

        public SiSStorageServerItemInfo GetStorageServerItem(string blankGUID, SiEItemAction itemAction)
        {
            return new SiSStorageServerItemInfo { m_sGUID = blankGUID, m_eItemAction = itemAction, m_eItemKind = SiEItemKind.eBlank };
        }

        /// <summary>
        /// Blank items select, deselect or scroll to the blank of their GUID.
        /// </summary>
        public void ProcessStorageServerMessage(List<SiSStorageServerItemInfo> serverItems)
        {
            foreach (SiSStorageServerItemInfo serverItem in serverItems.Where(item => item.m_eItemKind == SiEItemKind.eBlank))
            {
                SiCCAMBlankInfoViewModel blank = Items.FirstOrDefault(item => item.BlankGUID == serverItem.m_sGUID);
                if (blank == null)
                {
                    continue;
                }
                if (serverItem.m_eItemAction == SiEItemAction.eSelect || serverItem.m_eItemAction == SiEItemAction.eDeselect)
                {
                    SelectItem(blank, serverItem.m_eItemAction == SiEItemAction.eSelect);
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eScrollIntoViewIfItemIsAvailableAsync)
                {
                    ScrollBlankIntoViewViaServerItem(serverItem);
                }
            }
        }

        /// <summary>
        /// Scrolls the control to the blank of the item's GUID when the list holds it.
        /// </summary>
        public void ScrollBlankIntoViewViaServerItem(SiSStorageServerItemInfo serverItem)
        {
            SiCCAMBlankInfoViewModel blank = Items.FirstOrDefault(item => item.BlankGUID == serverItem?.m_sGUID);
            if (blank != null)
            {
                Control?.ScrollIntoView(blank);
            }
        }

        protected override IEnumerable<SiCCAMBlankInfoViewModel> LoadItems()
        {
            return SiCCAMServerCache.Instance.Blanks.Where(blank => blank.m_eProductionState != SiEProductionState.eArchived)
              .Select(blank => new SiCCAMBlankInfoViewModel(blank)).ToList();
        }
    }
}
