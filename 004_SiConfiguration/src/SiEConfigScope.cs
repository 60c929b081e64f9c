namespace SiConfiguration
{
	/// <summary>
	/// Where a configuration value is kept. Each scope is one JSON file, named after the first
	/// name of its value: the other names are spellings of the same scope and share its file.
	/// </summary>
	public enum SiEConfigScope
	{
		/// <summary>
		/// The installed version: the file sits in the folder of the version.
		/// </summary>
		Installation,
		/// <summary>
		/// The current user.
		/// </summary>
		User,
		CONFIG_SCOPE_CURRENT_USER = User,
		CS_USER = User,
		CurrentUser = User,
		esiUser = User,
		/// <summary>
		/// Every user of the machine.
		/// </summary>
		GLOBAL,
		/// <summary>
		/// Temporary values of this machine, such as the place of a floating window.
		/// </summary>
		eCS_LocalTemp
	}
}
