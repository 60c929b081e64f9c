namespace SiCommonGUI.Controls.Base { }
