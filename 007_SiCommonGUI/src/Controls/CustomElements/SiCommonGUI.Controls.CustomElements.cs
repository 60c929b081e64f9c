namespace SiCommonGUI.Controls.CustomElements { }
