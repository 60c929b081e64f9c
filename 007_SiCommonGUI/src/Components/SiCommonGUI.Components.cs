namespace SiCommonGUI.Components { }
