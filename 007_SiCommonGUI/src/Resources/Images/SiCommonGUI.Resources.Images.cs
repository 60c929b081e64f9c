namespace SiCommonGUI.Resources.Images { }
