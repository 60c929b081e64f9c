namespace SiCommonGUI.Controls.SidePanels { }
