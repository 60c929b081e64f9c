/*
 * Single read-only flag for the quality-improvement option in the first-start dialog.
 */
namespace SiCommonGUI.Configuration;

public interface SiIFirstStartDialogConfiguration
{
    bool ParticipateInQualityImprovement { get; }
}
