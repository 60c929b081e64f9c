namespace SiConfiguration
{
	/// <summary>
	/// Where a configuration value is kept. Each scope is one JSON file.
	/// </summary>
	public enum SiEConfigScope
	{
		/// <summary>
		/// The installed version: the file sits in the folder of the version.
		/// </summary>
		Installation
	}
}
