/*
 * Single read-only flag enabling patient search through the message queue.
 */
namespace SiCommonGUI.Configuration;

public interface SiIStackDataConfiguration
{
    bool EnableMessageQueuePatientSearch { get; }
}
