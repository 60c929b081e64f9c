namespace SiCommonGUI.Controls.SelectionList.GroupSelector { }
