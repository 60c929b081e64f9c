/*
 * Selection states for a control; an unset value equals NotSelected, the zero member.
 */
namespace SiCommonGUI.Controls
{
  public enum SiESelectionStates { NotSelected, BridgeRestoration, SingleRestoration, BioGenrericRef, ContralateralCopy }
}
