namespace SiConfiguration
{
	/// <summary>
	/// The section of a scope that holds a configuration value. A section is named after the
	/// first name of its value: the other names are spellings of the same section.
	/// </summary>
	public enum SiEConfigSection
	{
		Root,
		/// <summary>
		/// The answers that the user asked to be remembered, of dialogs and message boxes.
		/// </summary>
		RememberedAnswers,
		CS_RESPONSES = RememberedAnswers,
		TFCONFIG_NEVER_SHOW_AGAIN_SECTION = RememberedAnswers,
		GUIConfig,
		CONFIG_SECTION_GUI = GUIConfig,
		UserSettings,
		esiDialog,
		eCST_Diagnostics
	}
}
