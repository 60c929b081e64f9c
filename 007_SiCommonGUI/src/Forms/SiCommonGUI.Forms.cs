namespace SiCommonGUI.Forms { }
