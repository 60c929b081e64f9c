namespace SiCommonGUI.Controls.SelectionList.Drawing.BlankShape { }
