namespace SiCommonGUI.Resources.Controls.SidePanel.SidePanelItems { }
