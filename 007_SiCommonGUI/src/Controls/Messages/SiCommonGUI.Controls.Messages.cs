namespace SiCommonGUI.Controls.Messages.Level1Messages { }
