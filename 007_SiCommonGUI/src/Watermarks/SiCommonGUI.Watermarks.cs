namespace SiCommonGUI.Watermarks { }
