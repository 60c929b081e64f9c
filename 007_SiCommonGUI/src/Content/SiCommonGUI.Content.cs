namespace SiCommonGUI.Content { }
