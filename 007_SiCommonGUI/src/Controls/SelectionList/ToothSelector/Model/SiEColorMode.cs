/*
 * Two colour modes; an unset value equals LabSiteColors, the zero member.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
  public enum SiEColorMode { LabSiteColors, ChairSiteColors }
}
