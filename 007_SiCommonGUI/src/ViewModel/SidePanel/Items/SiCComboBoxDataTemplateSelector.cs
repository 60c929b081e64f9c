using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Side panel items get a template by adapter type, strings get the string template when one is
    /// set, and everything else gets DefaultDataTemplate.
    /// </summary>
    public class SiCComboBoxDataTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public DataTemplate DefaultDataTemplate { get; set; }

        public DataTemplate DefaultStringDataTemplate { get; set; }

        /// <summary>
        /// All Items that are from a SiCSidePanelItemViewModel AND are not within the DeviceInfo List.
        /// </summary>
        public DataTemplate SidePanelDataTemplate { get; set; }

        /// <summary>
        /// All items from the DeviceInfo list.
        /// </summary>
        public DataTemplate SidePanelDeviceInfoDataTemplate { get; set; }

        /// <summary>
        /// For the MillStackExport, which has a special handling for that method.
        /// </summary>
        public DataTemplate SidePanelMillStackExportDataTemplate { get; set; }

        /// <summary>
        /// For the blockShadeColor, which has a special handling for that method.
        /// </summary>
        public DataTemplate SidePanelBlockShadeColorDataTemplate { get; set; }
        #endregion

        #region Methods
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            //Only SiCSidePanelItemViewModel items are allowed to be visualized with their own template.
            //string objects need the attached property DefaultStringDataTemplate to be set.
            //Else the object cannot be visualized.
            if(item is SiCSidePanelItemViewModel siCSidePanelItemViewModel)
            {
                // The special adapter types are checked before the general template. A new special
                // case has to go above the fallback return.
                if(siCSidePanelItemViewModel.Adapter is SiCDeviceInfoAdapterViewModel)
                {
                    return SidePanelDeviceInfoDataTemplate;
                }
                if(siCSidePanelItemViewModel.Adapter is SiCMillStackExportInfoAdapterViewModel)
                {
                    return SidePanelMillStackExportDataTemplate;
                }
                if(siCSidePanelItemViewModel.Adapter is SiCBlockShadeColorInfoAdapterViewModel)
                {
                    return SidePanelBlockShadeColorDataTemplate;
                }
                return SidePanelDataTemplate;
            }
            else if (item is string && DefaultStringDataTemplate != null)
            {
                return DefaultStringDataTemplate;
            }
            else
            {
                return DefaultDataTemplate;
            }
        }
        #endregion
    }
}
