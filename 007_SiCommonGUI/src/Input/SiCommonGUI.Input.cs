namespace SiCommonGUI.Input { }
