namespace SiCommonGUI.Converters.UserTargets { }
