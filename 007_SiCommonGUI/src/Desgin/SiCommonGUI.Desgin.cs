namespace SiCommonGUI.Desgin.Interfaces { }
