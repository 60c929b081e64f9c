/*
 * Group buttons of the side panel; Unknown is zero, and later members count up from ViewObjects.
 */
namespace SiCommonGUI.Controls.SidePanel.Models
{
    public enum SiEGroupButton
    {
        Unknown = 0,
        /// <summary>
        /// Members after ViewObjects take implicit values, so ViewOptions is 2 and CursorDetails is
        /// 22; inserting a member here renumbers everything after it.
        /// </summary>
        ViewObjects = 1,                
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
