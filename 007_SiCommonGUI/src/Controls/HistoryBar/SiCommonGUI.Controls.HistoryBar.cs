namespace SiCommonGUI.Controls.HistoryBar { }
