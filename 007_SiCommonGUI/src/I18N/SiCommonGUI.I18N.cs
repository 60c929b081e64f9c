namespace SiCommonGUI.I18N { }
