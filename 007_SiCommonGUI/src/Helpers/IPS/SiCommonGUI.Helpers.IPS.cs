namespace SiCommonGUI.Helpers.IPS.BlockBasedSelector { }
