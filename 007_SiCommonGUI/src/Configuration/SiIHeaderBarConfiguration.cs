/*
 * Read-only layout and visibility settings for the header bar. A ComponentResourceKey selects the
 * button style, an SiCCrystalHeaderBar style pattern and a HorizontalAlignment place the right
 * partitions, and three GridLength values size the patient data, arrow tab and right parts.
 * Booleans switch help, the chat icon, logo shrinking and the patient data button.
 */
namespace SiCommonGUI.Configuration;

using System.Windows;

using global::SiCommonGUI.Controls.CrystalLayer;

public interface SiIHeaderBarConfiguration
{
    ComponentResourceKey HeaderBarButtonStyle { get; }
    
    SiCCrystalHeaderBar.SiEStylePatternHeaderBar StylePatternHeaderBar { get; }

    HorizontalAlignment HeaderBarRightPartitionsAlignment { get; }

    GridLength PatientDataWidthPercentage { get; }

    GridLength HeaderBarArrowTabWidthPercentage { get; }

    GridLength HeaderBarRightWidthPercentage { get; }

    bool IsHelpAvailable { get; }

    bool ShrinkLogoButton { get; }

    bool IsChatIconVisibleInHeaderBar { get; }

    bool EnablePatientDataButton { get; }
}
