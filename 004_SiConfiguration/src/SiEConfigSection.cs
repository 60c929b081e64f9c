namespace SiConfiguration
{
	/// <summary>
	/// The section of a scope that holds a configuration value.
	/// </summary>
	public enum SiEConfigSection
	{
		Root
	}
}
