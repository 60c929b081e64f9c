namespace SiCommonGUI.Automation { }
