namespace SiCommonGUI.Controls.UserTargets { }
