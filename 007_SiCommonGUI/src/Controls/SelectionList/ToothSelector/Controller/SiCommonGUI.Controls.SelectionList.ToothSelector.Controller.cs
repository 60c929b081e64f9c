namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controller { }
