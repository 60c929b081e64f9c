namespace SiCommonGUI.Controls.Mill.Extensions { }
