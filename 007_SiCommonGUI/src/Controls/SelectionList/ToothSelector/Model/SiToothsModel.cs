/*
 * Tooth restoration types and selection states; each enum's zero default is its first member.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
  public enum SiEToothRestorationType { None, Preparation, Crown, CrownMultilayer, Abutment, Inlay, AbutmentMultilayer, Veneer, CrownAbutment, Missing, Pontic, Telescope, Framework, DottedLine, FrameworkPontic, ImplantPlanning, AutoDetect, Bridge};

  /// <summary>
  /// The member named Default has value 1, while the language default (0) is Ignore.
  /// </summary>
  public enum SiEToothSelectionState {Ignore, Default, Focus, Selected, Marked, RefToothState, None}
}
