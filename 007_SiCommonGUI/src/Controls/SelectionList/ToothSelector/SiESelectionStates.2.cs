/*
 * Declares tooth selection states; NotSelected is value 0, so an unset field reads as not
 * selected.
 */
using System.Windows;

using SiCommonGUI.Controls.SelectionList.RestorationSelector;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    public enum SiESelectionStates
    {
        NotSelected,
        BridgeRestoration,
        SingleRestoration,
        BioGenrericRef,
        ContralateralCopy,
    }
}
