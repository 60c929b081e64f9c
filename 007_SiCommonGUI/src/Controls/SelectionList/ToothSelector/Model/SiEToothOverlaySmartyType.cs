/*
 * Overlay kinds for a tooth, with None as the zero default and Undefined last at value 10.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
  public enum SiEToothOverlaySmartyType { None, Missing, ConnectorAnatomic, ConnectorIntersection, ConnectorIndeterminate, ConnectorChain, Attachment, Bar, ConnectorUnavailableAnatomic, ConnectorUnavailableIntersection, Undefined };
}
