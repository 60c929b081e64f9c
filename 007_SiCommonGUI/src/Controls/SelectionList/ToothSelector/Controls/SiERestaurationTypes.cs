/*
 * Restoration type choices; Prep is the first member, so it is the zero default.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
  public enum SiERestaurationTypes { Prep,  Crown, Veneer, Abutment, Telescope, Framework, Missing, Inlay, Connector }
}
