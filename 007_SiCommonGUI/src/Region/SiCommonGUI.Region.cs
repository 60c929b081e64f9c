namespace SiCommonGUI.Region { }
