namespace SiCommonGUI.Communication { }
