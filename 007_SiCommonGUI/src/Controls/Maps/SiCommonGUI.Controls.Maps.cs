namespace SiCommonGUI.Controls.Maps { }
