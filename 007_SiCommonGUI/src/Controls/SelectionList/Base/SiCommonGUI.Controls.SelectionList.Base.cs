namespace SiCommonGUI.Controls.SelectionList.Base { }
