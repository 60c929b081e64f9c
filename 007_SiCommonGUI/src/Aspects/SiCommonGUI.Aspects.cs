namespace SiCommonGUI.Aspects.Interfaces { }
