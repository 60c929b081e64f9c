namespace SiCommonGUI.Controls.SelectionList.TeethSelector { }
