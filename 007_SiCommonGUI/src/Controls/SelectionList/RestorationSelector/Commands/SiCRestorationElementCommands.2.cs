using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Commands
{
  /// <summary>
  /// class to define restorationselector specific commands
  /// </summary>
  public static class SiCRestorationElementCommands
  {
    /// <summary>
    /// A single shared routed command, owned by this type, for clicks on selector items; handlers
    /// are bound where it is used.
    /// </summary>
    private static readonly RoutedUICommand restorationElementCommand = new RoutedUICommand(
      "Click on Restortionselector Item",
        "RestorationElementCommand",
        typeof(SiCRestorationElementCommands));

    /// <summary>
    /// Routed command for 'Click on Restortionselector Item'
    /// </summary>
    public static RoutedUICommand RestorationElementCommand => restorationElementCommand;
  }
}
