namespace SiCommonGUI.Controls.SelectionJobInfo { }
