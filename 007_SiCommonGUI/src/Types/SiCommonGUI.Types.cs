namespace SiCommonGUI.Types { }
