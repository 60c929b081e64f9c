/*
 * Maps each ESubsystemMap value to a fixed lowercase name, so the active subsystem, or one given
 * by number, can be reported as text.
 */
using System.Collections.Generic;
using VelleVan.Consts;
using FenraNo.Diagnostics;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Diagnostics
{
	public class SiCProductStateInformationProvider : SiIProductStateInformationProvider
	{
		private readonly Dictionary<ESubsystemMap, string> _subSystemLookUp = new Dictionary<ESubsystemMap, string>() {
			{ ESubsystemMap.ESM_Undefined, "undefined"},
			{ ESubsystemMap.ESM_Administration, "administration"},
			{ ESubsystemMap.ESM_Aquisition, "aquisition"},
			{ ESubsystemMap.ESM_Model, "model"},
			{ ESubsystemMap.ESM_Design, "design"},
			{ ESubsystemMap.ESM_Mill, "mill"},
			{ ESubsystemMap.ESM_ConnectPortal, "connectportal"},
			{ ESubsystemMap.ESM_StackCollect, "stackcollect"},
			{ ESubsystemMap.ESM_StackDesign, "stackdesign"},
			{ ESubsystemMap.ESM_StackMill, "stackmill"},
			{ ESubsystemMap.ESM_Configuration, "configuration"},
			{ ESubsystemMap.ESM_AboutCase, "aboutcase"},
			{ ESubsystemMap.ESM_CloseCase, "closecase"},
			{ ESubsystemMap.ESM_RecentFileList, "recentfilelist"},
			{ ESubsystemMap.ESM_Export, "export"},
			{ ESubsystemMap.ESM_Treatment, "treatment"},
		};

		/// <summary>
		/// Reads the current subsystem from the SiCSubsystemManager singleton on every access, so
		/// it always follows the latest switch; a value with no entry in the table throws
		/// KeyNotFoundException.
		/// </summary>
		public string ActiveSubSystem => _subSystemLookUp[SiCSubsystemManager.Instance.CurrentSubSystem];

		public string GetStringSubsystem(int x)
		{
			// Casts the integer straight to the enum, so any number without a table entry throws
			// KeyNotFoundException rather than returning a default.
			return _subSystemLookUp[(ESubsystemMap)x];
		}

	}
}
