/*
 * Single read-only flag telling whether feature hints may be shown.
 */
namespace SiCommonGUI.Configuration;

public interface SiIFeatureHintsConfiguration
{
    bool CanShowFeatureHints { get; }
}
