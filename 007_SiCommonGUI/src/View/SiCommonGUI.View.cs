namespace SiCommonGUI.View.SidePanel { }
