/*
 * Read-only settings for the about screen: a hyperlink target and label, and flags controlling
 * version details and a grid button.
 */
namespace SiCommonGUI.Configuration;

public interface SiIAboutScreenConfiguration
{
    string HyperLinkUri { get; }
    bool AddVersionNumberToUri { get; }
    string HyperLinkLabel { get; }
    bool AddVersionRevisionToExtendedInformation { get; }
    bool ShowVersionInfoGridButton { get; }
}
