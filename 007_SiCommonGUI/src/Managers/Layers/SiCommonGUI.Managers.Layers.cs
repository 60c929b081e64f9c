namespace SiCommonGUI.Managers.Layers { }
