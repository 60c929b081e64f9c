/*
 * Concrete step menu command that forwards each execution to the subscribers of its Execute event,
 * with the constructor's callback subscribed up front.
 */
using System;
using VelleVan.Consts;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
	internal class SiCStepMenuCommand : SiCStepMenuCommandBase
	{
		/// <summary>
		/// The item becomes the target object, and no target property is set.
		/// </summary>
		public SiCStepMenuCommand(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = SiEMenuItemCommand.Undefined, Action<SiCMenuKey, SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, SiEMenuItemFunction> execute = null) : base(item, null, itemCommand)
		{
			if (execute != null)
				Execute += execute;
		}

		public event Action<SiCMenuKey, SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, SiEMenuItemFunction> Execute;

		protected override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
		{
			if (Execute != null)
			{
				Execute(key, item, itemCommand, itemFunction);
			}
		}
	}
}
