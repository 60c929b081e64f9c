namespace SiCommonGUI.Helper { }
