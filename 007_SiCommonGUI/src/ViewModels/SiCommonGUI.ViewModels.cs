namespace SiCommonGUI.ViewModels { }
