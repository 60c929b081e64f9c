namespace SiCommonGUI.PresentationLogic { }
