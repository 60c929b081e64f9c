namespace SiCommonGUI.UserControls.LiveoViewSubOptions { }
