namespace SiCommonGUI.Configuration.Container { }
