namespace SiCommonGUI.Controls.Primitives { }
