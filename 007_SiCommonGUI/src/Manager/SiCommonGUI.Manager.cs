namespace SiCommonGUI.Manager { }
