namespace SiCommonGUI.EventArgConverters { }
