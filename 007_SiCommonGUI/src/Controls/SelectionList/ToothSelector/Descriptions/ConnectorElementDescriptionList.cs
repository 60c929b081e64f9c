/*
 * Connector modes and element groups; each enum's zero default is its first member.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
  public enum SiEConnectorMode { Indeterminate, Anatomic, Intersection }

  public enum SiEElementGroups { None, Edit, Veneer, Inlay, NoneTooths }
}
