using FenraNo;
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	/// <summary>
	/// Registry settings for this product line are read and written per version rather than shared.
	/// </summary>
	internal class SiCRegistryManagementConfigurationCerec : SiCRegistryManagementConfigurationDefault
	{
		#region properties
		
		/// <summary>
		/// Gets a value indicating whether version specific values should be used when write or read registry
		/// </summary>
		public override bool UseVersionSpecificRegistrySettings => true;
		#endregion
	}
}
