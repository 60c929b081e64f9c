namespace SiCommonGUI.RestartManager { }
