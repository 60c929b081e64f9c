namespace SiCommonGUI.Views.Dialogs { }
