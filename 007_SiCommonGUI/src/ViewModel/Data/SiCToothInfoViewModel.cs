#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// User instantiable class.
  /// </summary>
  /// <remarks>
  /// Modifications to this file might be overwritten (use partial class for customization).
  /// </remarks>
  public class SiCToothInfoViewModel : _SiCToothInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCToothInfoViewModel()
    {
      // Initialize is called from the constructor, so a subclass override runs before that
      // subclass's own constructor body.
      Initialize();
    }
  }
}
