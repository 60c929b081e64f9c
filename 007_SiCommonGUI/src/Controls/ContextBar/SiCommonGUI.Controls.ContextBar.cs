namespace SiCommonGUI.Controls.ContextBar { }
