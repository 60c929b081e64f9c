/*
 * Header-bar settings for Ortho. They use a dedicated button style key, and help is marked
 * unavailable through a get-only property fixed at construction.
 */
namespace SiCommonGUI.Configuration {

  using System.Windows;

  using SiCommonGUI.Controls.CrystalLayer;

  internal class SiCHeaderBarConfigurationOrtho : SiCHeaderBarConfigurationDefault {

    public override ComponentResourceKey HeaderBarButtonStyle => HeaderBarButtonStyleManager.CerecOrthoHeaderBarStyle;

    public override bool IsHelpAvailable { get; } = false;
  }
}
