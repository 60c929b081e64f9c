/*
 * Lists five tooth selection states; NotSelected is 0, so it is also the default value.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector {
    public enum SiESelectionStates { NotSelected, BridgeRestoration, SingleRestoration, BioGenrericRef, ContralateralCopy }
}
