using System.Windows;

namespace SiConfiguration.Resources
{
	/// <summary>
	/// The texts of the first-start dialog, by string ID.
	/// </summary>
	public partial class SiCFirstStartStrings : ResourceDictionary
	{
		public SiCFirstStartStrings()
		{
			InitializeComponent();
		}
	}
}
