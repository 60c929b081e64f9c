/*
 * Carries the extra settings sent with a menu message: the factory that builds each item's
 * command, an optional primary-visibility request and an optional priority, where null means not
 * specified.
 */
using System;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
	public class SiCStepMenuExtendedData
	{
		public SiCStepMenuExtendedData()
		{ }

		public SiCStepMenuExtendedData(Func<SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, ICommand> createCommand, bool? isPrimaryVisibility = null)
		{
			CreateCommand = createCommand;
			IsPrimaryVisibility = isPrimaryVisibility;
		}

		public Func<SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, ICommand> CreateCommand { get; set; }
		public bool? IsPrimaryVisibility { get; set; }
		/// <summary>
		/// The adapter base sets this on every message from GetPriorityOverride.
		/// </summary>
		public SiEStepMenuPriorities? Priority { get; set; }
	}
}
