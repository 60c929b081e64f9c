namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// A group whose items are laid out side by side. It matches no incoming info itself
	/// (see <see cref="SiCSidePanelItemViewModel.DoesInfoMatch"/>).
	/// </summary>
	public class SiCHorizontalGroupViewModel : SiCGroupViewModel
	{
		public SiCHorizontalGroupViewModel(string groupId) : base(groupId)
		{
		}
	}
}
