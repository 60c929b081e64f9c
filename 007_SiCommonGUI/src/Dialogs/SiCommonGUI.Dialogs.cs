namespace SiCommonGUI.Dialogs { }
