/*
 * Single read-only flag telling whether the start screen hyperlink is visible.
 */
namespace SiCommonGUI.Configuration;

public interface SiIStartScreenConfiguration
{
    bool IsHyperlinkVisible { get; }
}
