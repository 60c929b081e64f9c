namespace SiCommonGUI.Controls.Messaging { }
