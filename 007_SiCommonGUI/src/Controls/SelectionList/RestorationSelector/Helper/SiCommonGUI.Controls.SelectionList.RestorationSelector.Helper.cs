namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Helper { }
