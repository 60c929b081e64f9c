namespace SiCommonGUI.Controls.SelectionList.Generic { }
