namespace SiCommonGUI.Controls.MinMaxControl { }
