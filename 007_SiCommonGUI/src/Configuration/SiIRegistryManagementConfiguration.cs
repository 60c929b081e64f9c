/*
 * Supplies whether registry settings are kept per version, and the company key name.
 */
namespace SiCommonGUI.Configuration;

public interface SiIRegistryManagementConfiguration
{
    bool UseVersionSpecificRegistrySettings { get; }
    
    string CompanyKey { get; }
}
