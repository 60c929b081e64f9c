/*
 * Wraps one restoration type and design mode combination value, passing the base the value
 * together with the "IDS_{0}" pattern.
 */
using VelleVan.Consts;
 
namespace SiCommonGUI.ViewModel.SidePanel.Items
 {
  public class SiCRestorationTypeDesignModeCombinationViewModel : SiCEnumViewModel<SiERestorationTypeDesignModeCombination>
  {
		#region Constructor
    public SiCRestorationTypeDesignModeCombinationViewModel(SiERestorationTypeDesignModeCombination value) : base (value, "IDS_{0}")
    {
    }
    #endregion
  }
 }
