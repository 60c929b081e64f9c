namespace SiCommonGUI.Base { }
