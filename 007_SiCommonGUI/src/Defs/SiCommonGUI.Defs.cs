namespace SiCommonGUI.Defs { }
