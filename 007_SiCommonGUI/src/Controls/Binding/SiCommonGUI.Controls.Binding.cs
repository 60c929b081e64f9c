namespace SiCommonGUI.Controls.Binding { }
