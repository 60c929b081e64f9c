/*
 * Names the side panel's button groups as an implicitly numbered enum. Unknown is 0 and each later
 * member takes the next number, so inserting a member shifts every number after it.
 */
using SiCommonGUI.HelperClasses;


using SiCommonGUI.Managers;
using VelleVan;
using VelleVan.Consts;
using System.Windows;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Logging;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public enum SiEGroupButton
    {
        Unknown,
        ViewObjects,
        ViewOptions,
        AnalyzingTools,
        AcquisitionTools,
        AcquisitionMode,
        AcquisitionOptions,
        ReconstructionOptions,
        AcquisitionAddAreas,
        AcquisitionUnlock,
        ModelOptions,
        BagelTools,
        RestorationMode,

        /// <summary>
        /// The three RestorationMode variants follow RestorationMode, which is 12, and take 13 to
        /// 15.
        /// </summary>
        RestorationModeSingle,
        RestorationModeBridge,
        RestorationModeModel,

        RestorationGuide,
        Articulator,
        SmileDesign,
        VolumeData,
        AdministrationOptions,
        AdministrationVirtualSeating,
        CursorDetails,
    }
}
