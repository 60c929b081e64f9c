/*
 * Visualisation choices for restoration selector controls; Restoration is the default value zero.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    public enum VisualisationStates
    {
        Restoration,

        MillProgress
    }
}
