namespace SiCommonGUI.Utilities.Data { }
