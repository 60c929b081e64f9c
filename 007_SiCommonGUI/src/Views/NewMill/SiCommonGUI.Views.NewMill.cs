namespace SiCommonGUI.Views.NewMill { }
