namespace SiCommonGUI.Converter { }
