namespace SiCommonGUI.ConnectPortal.CommonContext { }
