/*
 * Holds the shared navigation and view commands as static fields of one static class, so callers
 * reach each command by a single name. Every field is built once with the same argument pattern: a
 * display text, a command name, typeof(SiCNavigation) as the owner type, then true and false. The
 * behaviour lives in each command's own type, and nothing in this class executes the commands.
 */
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using System.Windows.Shell;
using System.Windows.Controls;
using FenraNo;
using SiCommonGUI.Properties;
using System.Windows.Media.Effects;
using SiCommonGUI.Managers.Layers;
using SiCommonGUI.Controls.Acquire;
using FenraNo.Collections;
using SiCommonGUI.Controls.UserTargets;
using SiCommonGUI.Converters.UserTargets;
using SiConfiguration.Factory;
using SiServiceAgent;

namespace SiCommonGUI.Commands.UI
{
	public static class SiCNavigation
	{
		#region Views
		#region ToggleDisplayOptions
		/// <summary>
		/// Each command's name string repeats its field name, and the display text is a spaced,
		/// readable form of it; a new command should follow the same pattern.
		/// </summary>
		public static SiCToggleDisplayOptionsCommand ToggleDisplayOptions = new SiCToggleDisplayOptionsCommand("Toggle Display Options", "ToggleDisplayOptions", typeof(SiCNavigation), true, false);
		#endregion ToggleDisplayOptions

		#region ToggleDisplayFps
		public static SiCToggleDisplayFpsCommand ToggleDisplayFps = new SiCToggleDisplayFpsCommand("Toggle Display FPS", "ToggleDisplayFps", typeof(SiCNavigation), true, false);
		#endregion ToggleDisplayFps

		#region ToggleFullscreen
		public static SiCToggleFullscreenCommand ToggleFullscreen = new SiCToggleFullscreenCommand("Toggle Fullscreen", "ToggleFullscreen", typeof(SiCNavigation), true, false);
		#endregion ToggleFullscreen

		#region ToggleForegroundLayer
		public static SiCToggleForegroundLayerCommand ToggleForegroundLayer = new SiCToggleForegroundLayerCommand("Toggle Foreground Layer", "ToggleForegroundLayer", typeof(SiCNavigation), true, false);
		#endregion ToggleForegroundLayer

		#region ToggleBackgroundLayer
		public static SiCToggleBackgroundLayerCommand ToggleBackgroundLayer = new SiCToggleBackgroundLayerCommand("Toggle Background Layer", "ToggleBackgroundLayer", typeof(SiCNavigation), true, false);
		#endregion ToggleBackgroundLayer

		#region ToggleContentsLayer
		public static SiCToggleContentLayerCommand ToggleContentLayer = new SiCToggleContentLayerCommand("Toggle Content Layer", "ToggleContentLayer", typeof(SiCNavigation), true, false);
		#endregion ToggleContentsLayer
		#endregion Views

		#region Show Help
		public static SiCShowHelpCommand ShowHelp = new SiCShowHelpCommand("Show Help", "ShowHelp", typeof(SiCNavigation), true, false);
		#endregion Show Help

		#region Next
		public static SiCNextCommand Next = new SiCNextCommand("Next Step", "Next", typeof(SiCNavigation), true, false);
		#endregion Next

		#region Back
		public static SiCBackCommand Back = new SiCBackCommand("Back Step", "Back", typeof(SiCNavigation), true, false);
		#endregion Back

		#region Resource

		/// <summary>
		/// The field, its type and both strings all use the spelling Ressource, so a search for
		/// Resource will not find them.
		/// </summary>
		public static SiCToggleRessourceCommand ToggleRessource = new SiCToggleRessourceCommand("Toggle Ressource", "ToggleRessource", typeof(SiCNavigation), true, false);

		#endregion Resource

		#region Minimize

		public static SiCMinimizeCommand Minimize = new SiCMinimizeCommand("Toggle Minimize", "Minimize", typeof(SiCNavigation), true, false);

		#endregion Minimize

		/// <summary>
		/// An explicit static constructor, even an empty one, stops the compiler from marking the
		/// class beforefieldinit. The field initializers above therefore run in textual order on
		/// the first use of the class, not at a time the runtime picks.
		/// </summary>
		static SiCNavigation()
		{
		}
	}
}
