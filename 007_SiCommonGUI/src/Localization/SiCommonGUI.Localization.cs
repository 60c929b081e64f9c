namespace SiCommonGUI.Localization { }
