namespace SiCommonGUI.Presentation { }
