namespace SiCommonGUI.Logger { }
