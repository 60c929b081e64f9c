namespace SiCommonGUI.AppSpecific { }
