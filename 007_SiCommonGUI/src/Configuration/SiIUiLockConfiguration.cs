/*
 * Single read-only flag telling whether a partial UI lock is enabled.
 */
namespace SiCommonGUI.Configuration;
public interface SiIUiLockConfiguration
{
    bool IsPartialUiLockEnabled { get; }
}
