/*
 * Two display modes; Restoration is value 0 and thus the default.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    #region Enums

    public enum VisualisationStates
    {
        Restoration,
        MillProgress
    }
        #endregion
}
