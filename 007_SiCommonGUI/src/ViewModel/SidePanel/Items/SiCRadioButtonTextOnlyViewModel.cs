using VelleVan.Consts;
using FenraNo;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Viewmodel für einen selbe RadioButtons im Style RbbComboBoxItem
	/// </summary>
	public  class SiCRadioButtonTextOnlyViewModel : SiCToggleButtonViewModel
	{
		/// <summary>
		/// Konstruktor zum erstellen Adapter für Business Objekt
		/// </summary>
		/// <param name="adapter">Business Objekt</param>		
		public SiCRadioButtonTextOnlyViewModel(SiCommonGUI.ViewModel.SidePanel.Adapters.SiIListItemInfoAdapterViewModel adapter) : base(adapter) 
		{
			// Set in the constructor so the small height applies before the first binding reads
			// it.
			HeightCategory = SiEHeightCategory.Small;
		}		

		/// <inheritdoc />
		public override bool NeedsVerticalMargin
		{
			get 
			{
				// Only the SC2010 control style drops the vertical margin.
				if (SiCThemeSettings.CurrentControlStyle == EControlStyle.SC2010)
				{
					return false;
				}
				return true;				
			}
		}
	}
}
