using System;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using System.Windows;

namespace SiCommonGUI.Commands.UI
{
	/// <summary>
	/// The <c>SiCBagelCommand</c> class cannot be directly used as command. For the children commands we have to create
	/// new types which derive from <see cref="SiCBagelCommand"/> class. However, we have to register each new command
	/// type on it's own for the <c>SiCBagelCommandBinding</c>.
	/// </summary>
	public class SiCBagelCommand : SiCCommandBase
	{
		/// <summary>
		/// Not set by the constructor; assign it after construction if the button needs it.
		/// </summary>
		private SiCCommandBase buttonCommand;
		public SiCCommandBase ButtonCommand
		{
			get { return buttonCommand; }
			set { buttonCommand = value; }
		}

		private int buttonID;
		public int ButtonID
		{
			get { return buttonID; }
			set { buttonID = value; }
		}

		/// <summary>
		/// Only the button ID is kept here. The other arguments go to the base in the same order.
		/// </summary>
		public SiCBagelCommand(int buttonID, string text, string name, Type ownerType, bool enabled, bool active)
			: base(text, name, ownerType, enabled, active)
		{
			this.ButtonID = buttonID;
		}
	}
}
