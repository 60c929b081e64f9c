/*
 * Supplies the product logger's name and whether patient search is logged.
 */
namespace SiCommonGUI.Configuration;

public interface SiILoggingConfiguration
{
    string ProductNameForProductLogger { get; }
    bool IsPatientSearchLoggingActivated { get; }
}
