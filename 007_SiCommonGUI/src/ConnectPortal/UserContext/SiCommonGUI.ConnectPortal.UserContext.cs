namespace SiCommonGUI.ConnectPortal.UserContext { }
