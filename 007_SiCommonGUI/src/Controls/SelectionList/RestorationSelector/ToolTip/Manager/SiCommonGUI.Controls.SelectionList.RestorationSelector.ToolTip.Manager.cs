namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Manager { }
