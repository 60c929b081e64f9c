namespace SiCommonGUI.Themes.Attributes { }
