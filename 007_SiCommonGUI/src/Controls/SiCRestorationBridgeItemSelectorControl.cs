/*
 * Selector control that adds nothing to its restoration selector base.
 */
namespace SiCommonGUI.Controls;

public class SiCRestorationBridgeItemSelectorControl : SiCRestorationSelectorControl
{
}
