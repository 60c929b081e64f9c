namespace SiCommonGUI.Controls.Icons { }
