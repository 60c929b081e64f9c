namespace SiCommonGUI.ServiceHashAccess { }
